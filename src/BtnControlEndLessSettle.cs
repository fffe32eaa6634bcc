/*
 * Routes clicks from five end-less settle buttons to the linked settle panel. All five share one
 * handler, which ignores clicks while the panel's canClick is false, plays the back-button sound,
 * then calls either the panel's own next or back action or an unlock, level-up or repair action on
 * its settleBtnContrl.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 按钮
/// </summary>
public class BtnControlEndLessSettle : MonoBehaviour
{
    public PanelEndLessSettle panelEndLessSettle;
    public Button btnUnLock, btnUpLV, btnRepair, btnNext, btnBack;

    /// <summary>
    /// Listeners are attached in Start, so the five button fields and panelEndLessSettle must be
    /// assigned in the inspector before then.
    /// </summary>
    void Start()
    {
        EventTriggerListener.Get(btnUnLock.gameObject).onClick = this.OnButtonClick;
        EventTriggerListener.Get(btnUpLV.gameObject).onClick = this.OnButtonClick;
        EventTriggerListener.Get(btnRepair.gameObject).onClick = this.OnButtonClick;
        EventTriggerListener.Get(btnNext.gameObject).onClick = this.OnButtonClick;
        EventTriggerListener.Get(btnBack.gameObject).onClick = this.OnButtonClick;
    }

    void OnButtonClick(GameObject go)
    {
        // Returning here also skips the click sound, so a blocked click gives no feedback at all.
        if (!panelEndLessSettle.canClick)
        {
            return;
        }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnNext.gameObject)
        {
            panelEndLessSettle.BtnNext();
        }
        else if (go == btnBack.gameObject)
        {
            panelEndLessSettle.BtnBack();
        }
        else if (go == btnUnLock.gameObject)
        {
            panelEndLessSettle.settleBtnContrl.BtnUnLock();
        }
        else if (go == btnUpLV.gameObject)
        {
            panelEndLessSettle.settleBtnContrl.BtnUpdateLv();
        }
        else if (go == btnRepair.gameObject)
        {
            panelEndLessSettle.settleBtnContrl.BtnRepair();
        }
    }
}
