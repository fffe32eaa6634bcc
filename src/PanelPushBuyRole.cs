/*
 * Drives two popup prefabs that sell a sheep role: roleI 4 maps to one panel and any other value
 * to the other. Both sit on the Pop canvas and are cached in static fields until destroyed. Awake
 * builds the price and description text from item id 10 + roleI. Each time the panel becomes
 * active, OnEnable replays its intro and hides the role model for delayShowRole before revealing
 * it. A successful payment records the role as owned, closes the panel and runs the callback; with
 * beSuccessPop set, time stays paused while the panel is open and the success panel opens on
 * close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelPushBuyRole : PanelBase
{
    public const string panelName_LYY = "PanelPushLYY";
    public const string panelName_HJXYY = "PanelPushHJXYY";
    static public PanelPushBuyRole panelPushRole_LYY = null;
    static public PanelPushBuyRole panelPushRole_HJXYY = null;

    public RoleType roleType;
    public int roleI;
    public float delayShowRole = 1;
    public GameObject btnBack;
    public GameObject btnBack1;
    public GameObject btnBuy;
    public Text costBuy_YG;
    public Text buyDestial;
    public RoleUiShowSingle roleUiShowSingle;

    LPayItem payItem;
    int roleItemID;
    Action successAction;
    bool beSuccessPop;

    public static void OpenPanel(int roleI, bool beSuccessPop = false, Action successAction = null)
    {
        if (roleI == 4)
        {
            if (panelPushRole_LYY == null)
            {
                Transform goPanel = UiMgr.self.GetPanel(panelName_LYY, (int)UiMgr.uiCanvasType.Pop);
                if (goPanel)
                {
                    panelPushRole_LYY = goPanel.GetComponent<PanelPushBuyRole>();
                }
            }
            panelPushRole_LYY.openPanel(roleI, beSuccessPop, successAction);
        }
        else
        {
            if (panelPushRole_HJXYY == null)
            {
                Transform goPanel = UiMgr.self.GetPanel(panelName_HJXYY, (int)UiMgr.uiCanvasType.Pop);
                if (goPanel)
                {
                    panelPushRole_HJXYY = goPanel.GetComponent<PanelPushBuyRole>();
                }
            }
            panelPushRole_HJXYY.openPanel(roleI, beSuccessPop, successAction);
        }
    }
    void Awake()
    {
        AddEventListener(btnBack, btnBuy, btnBack1);
        if (roleUiShowSingle)
        {
            roleUiShowSingle.SetInit();
        }
        // The item id is the role index offset by 10, e.g. roleI 4 gives 14, using roleI as it
        // stands when Awake runs.
        roleItemID = 10 + roleI;
        payItem = PaymentConfig.GetPayConfigItem(roleItemID, 1, DealPayReason.Shop);
        string mes = payItem.priceInRMB + "元购买";
        costBuy_YG.text = mes;

        string mes2 = LItemManager.Instance.GetItem(roleItemID).name + ",仅需" + (int)payItem.priceInRMB + "元即可拥有";
        buyDestial.text = mes2;
    }

    void OnEnable()
    {
        if (doUiAniMgr)
        {
            doUiAniMgr.SetInit(false);
            doUiAniMgr.SetDoAni();
        }
        // Unlike the car panel, clicks are allowed immediately.
        canClick = true;

        StartCoroutine(DelayShowRole());
    }

    IEnumerator DelayShowRole()
    {
        if (roleUiShowSingle)
        {
            roleUiShowSingle.roleObj.SetActive(false);
        }
        // Waits through Data.self.GameDelayTime for delayShowRole, 1 by default, before showing
        // the model in non-gift mode.
        yield return StartCoroutine(Data.self.GameDelayTime(delayShowRole));
        if (roleUiShowSingle)
        {
            roleUiShowSingle.roleObj.SetActive(true);
            roleUiShowSingle.SetGiftShow(false);
        }
    }

    private void OnDestroy()
    {
        // Clears the static only for roleI 4 or 5.
        if (roleI == 4)
        {
            panelPushRole_LYY = null;
        }
        else if (roleI == 5)
        {
            panelPushRole_HJXYY = null;
        }
    }

    public void openPanel(int _roleI, bool _beSuccessPop, Action _successAction)
    {
        beSuccessPop = _beSuccessPop;
        successAction = _successAction;
        // Activating the panel triggers OnEnable, which replays the intro and the delayed role
        // reveal.
        gameObject.SetActive(true);
        if (beSuccessPop)
        {
            TimeScale.SetPause(true);
        }
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);

        if (beSuccessPop)
        {
            TimeScale.SetPause(false);
            PanelGameSuccess.OpenPanel();
        }
    }


    protected override void OnButtonClick(GameObject go)
    {
        if (!canClick)
        {
            return;
        }

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        // Either back button closes the panel.
        if (go == btnBack.gameObject || go == btnBack1)
        {
            BtnBack();
        }
        else if (go == btnBuy)
        {
            BtnBuy();
        }
    }
    public override void BtnBack()
    {
        exitPanel();
    }

    public void BtnBuy()
    {

        Payment.GetInstance.CallBuyItemCharge(roleItemID, (payResult, num, payType) =>
        {
            if (payResult.code == PayResultCode.Success)
            {
                // Ownership is saved before closing, so the success panel and the callback run
                // after the role is recorded.
                GameDataSave.BuyRole(RoleType.T_Sheep, roleI);

                exitPanel();
                if (successAction != null)
                {
                    successAction();
                }
            }
        }, roleItemID, 1);
    }

}
