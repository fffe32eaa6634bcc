/*
 * Blinks showObj on and off, keeping it visible for showTime and hidden for hideTime, after an
 * optional start delay. OnEnable clears both phase flags and either shows the object at once or
 * schedules SetShow through Tool.SetCoroutine. Update then adds each frame's elapsed time to curTM
 * and switches phase through SetShow and SetHide, both of which reset curTM.
 */
using UnityEngine;

public class DoDelayHideOrShow : MonoBehaviour
{
    public GameObject showObj;

    /// <summary>
    /// 初始一开始是否显示
    /// </summary>
    [CNName("初始是否显示", false)]
    public bool beInitShow;

    /// <summary>
    /// 延迟显示时间
    /// </summary>
    [KV.VisibilityWithBool("beInitShow", false)]
    public float initDelayShow;

    /// <summary>
    /// 显示时间
    /// </summary>
    [CNName("显示时间", false)]
    public float showTime;

    /// <summary>
    /// 隐藏时间
    /// </summary>
    [CNName("隐藏时间",false)]
    public float hideTime;

    /// <summary>
    /// 是否不缩放时间
    /// </summary>
    public bool beUnscaleTime;

    /// <summary>
    /// 显示操作
    /// </summary>
    bool beShow;

    /// <summary>
    /// 隐藏操作
    /// </summary>
    bool beHide;

    /// <summary>
    /// 当前时间
    /// </summary>
    float curTM;

    /// <summary>
    /// 真实时间
    /// </summary>
    float realyTM;

    private void OnEnable()
    {
        beShow = false;

        beHide = false;
 
        if (!beInitShow)
        {
            showObj.SetActive(false);

            // During this delay neither phase flag is set, so Update accumulates nothing.
            Tool.SetCoroutine(this, () =>
            {
                realyTM = Time.realtimeSinceStartup;
                SetShow();
            }, initDelayShow, false);
        }
        else
        {
            realyTM = Time.realtimeSinceStartup;
            SetShow();
        }
    }

    void Update()
    {
        float curDataTime;

        if(!beUnscaleTime)
        {
            curDataTime = Time.deltaTime;
        }
        else
        {
            // realyTM is refreshed at the end of every Update, so this is the real time since the
            // previous frame and keeps counting while the time scale is zero.
            curDataTime = Time.realtimeSinceStartup - realyTM;
        }

        if (beShow)
        {
            curTM += curDataTime;

            if(curTM >= showTime)
            {
                SetHide();
            }
        }

        // This check runs in the same frame as a switch to hide, so the hidden phase already
        // starts with that frame's time added.
        if (beHide)
        {
            curTM += curDataTime;

            if (curTM >= hideTime)
            {
                SetShow();
            }
        }

        realyTM = Time.realtimeSinceStartup;
    }

    void SetShow()
    {
        beShow = true;
        beHide = false;

        showObj.SetActive(true);

        curTM = 0;
    }

    void SetHide()
    {
        beShow = false;
        beHide = true;

        showObj.SetActive(false);

        curTM = 0;
    }

}
