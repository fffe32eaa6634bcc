/*
 * Base behaviour for UI panels, whose button clicks and phone back key reach overridable handlers.
 * A subclass passes its buttons to AddEventListener, which points each click at OnButtonClick and
 * registers BtnBack as the back handler on the UIMgrControl component that the RequireComponent
 * attribute guarantees is present. Both handlers do nothing here. Subclasses read canClick to
 * ignore clicks while a transition animation plays.
 */
using UnityEngine;
/// <summary>
/// 界面基类
/// </summary>
[RequireComponent(typeof(UIMgrControl))]
public class PanelBase : MonoBehaviour
{
    /// <summary>
    /// 可以操作    因为界面间有过渡动画   动画过程中  在动画执行的时候不能赋予界面管理器的界面操作权限。
    /// </summary>
    [System.NonSerialized]
    public bool canClick = false;

    protected UIMgrControl uiMgrControl;
    public DoUIAniMgr doUiAniMgr;

    /// <summary>
    /// Looks up the UIMgrControl component only the first time it is needed, then reuses the cached
    /// reference on later calls.
    /// </summary>
    protected void SetControlPhoneBack()
    {
        if (uiMgrControl == null)
        {
            uiMgrControl = transform.GetComponent<UIMgrControl>();
        }
        if (uiMgrControl)
        {
            uiMgrControl.SetBtnBack(BtnBack);
        }
    }
    /// <summary>
    /// 后退按钮的反馈要做具体实现
    /// </summary>
    public void AddEventListener(params GameObject[] btns)
    {
        for (int i = 0; i < btns.Length; i++)
        {
            if (btns[i] != null)
            {
                // Assigning replaces any handler the button already had, so calling this twice for
                // one button leaves a single callback. Null entries are logged and skipped, and
                // the rest of the list is still wired.
                EventTriggerListener.Get(btns[i]).onClick = OnButtonClick;
            }
            else
            {
                Debug.LogError(transform.name + "界面加载按钮为空，请检查");
            }
        }
        this.SetControlPhoneBack();
    }
    virtual protected void OnButtonClick(GameObject go)
    { 

    }

    virtual public void BtnBack()
    { 
    }
}
