/*
 * Fires a list of point effects in order while one Animator state plays, then deactivates its own
 * GameObject. An effect fires once layer 0 is in the state named curAniName and the state's
 * normalized time reaches that effect's aniTime, and a counter records how many have fired. Either
 * Update drives it when beUpdateSelf is set, or a caller invokes UpdateAnima itself. SetAddAnima
 * rebinds the animator and state, re-enables the object and restarts the count.
 */
using UnityEngine;

public class AddAnimaEffect : MonoBehaviour
{
    public bool beUpdateSelf = false;
    [KV.VisibilityWithBool("beUpdateSelf",true)]
    public Animator myAnimator;
    [KV.VisibilityWithBool("beUpdateSelf", true)]
    public string curAniName;
    public AnimaPointEffect[] pointEffects;

    /// <summary>
    /// Index of the next entry to fire. It only ever grows, so at most one entry fires per
    /// UpdateAnima call, in array order.
    /// </summary>
    int pointEffI = 0;//当前播放特效计数

    void OnEnable()
    {
        SetInitAnima();//打开对象时 设置对象失活

        pointEffI = 0;

    }
    /// <summary>
    /// 在动作之前先初始化
    /// </summary>
    public void SetInitAnima()
    {
        for (int i = 0; i < pointEffects.Length; i++)
        {
            if (pointEffects[i].effectObj != null && !pointEffects[i].beCreatObj)
            {
                pointEffects[i].effectObj.SetActive(false);//非需要创建的直接进行失活
            }
        }
    }

    void Update()
    {
        if (beUpdateSelf)
        {
            UpdateAnima();
        }
    }

    public void UpdateAnima()
    {
        if (myAnimator == null)
            return;

        AnimatorStateInfo curAniState = myAnimator.GetCurrentAnimatorStateInfo(0);

        if (curAniState.IsName(curAniName))
        {
            if (pointEffI < pointEffects.Length && curAniState.normalizedTime >= pointEffects[pointEffI].aniTime)
            {
                if (pointEffects[pointEffI].effectObj)
                {
                    pointEffects[pointEffI].SetAnimaPoint();

                    pointEffI++;
                    if (pointEffI >= pointEffects.Length)
                    {
                        this.gameObject.SetActive(false);//当更新到最后时 关闭自身
                    }
                }
            }
        }
    }

    public void SetAddAnima(Animator anima,string curStateName)
    {
        myAnimator = anima;
        curAniName = curStateName;

        this.gameObject.SetActive(true);

        pointEffI = 0;

    }

}
