/*
 * While enabled, each panel is registered with the UI depth order and pushes an action onto a
 * stack of back-button actions; when disabled, it can also be destroyed.
 */
using System;
using UnityEngine;

public class UIMgrControl : MonoBehaviour
{
    public bool beDialog;

    public bool beSetDepth = true;

    public bool beControlPhoneBack = true;

    [CNName("关闭销毁", false)]
    public bool beCloseDeatroy;

    private Action btnBackCall;

    private void OnEnable()
    {
        if (beSetDepth)
        {
            UiDepth.self.SetPanelDepthOrder(gameObject);
        }
        UiMgr.self.PanelAction.Add(() =>
        {
            BtnBack();
        });
    }
    private void OnDisable()
    {
        if (beSetDepth)
        {
            UiDepth.self.RemovePanelDepthOrder();
        }
        if (UiMgr.self.PanelAction.Count>=1)
        {
            // Removes the last action, which is not necessarily this panel's, so entries stay
            // matched only if panels close in the reverse of their opening order.
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
        if (beCloseDeatroy)
        {
            Destroy(gameObject);
        }
    }

    private void BtnBack()
    {
        // The back action does nothing until SetBtnBack supplies a callback, and also does nothing
        // while beControlPhoneBack is off.
        if (btnBackCall!=null && beControlPhoneBack)
        {
            btnBackCall();
        }
    }

    public void SetBtnBack(Action back)
    {
        btnBackCall = back;
    }
}
