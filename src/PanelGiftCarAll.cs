/*
 * Shows a purchase offer for pay item 110 that, once paid, gives the player every car role and
 * amounts of items 2 and 1, and saves a flag so the grant happens only once. OpenPanel finds the
 * panel through UiMgr on first use and caches it in the static self. openPanel then stores the
 * success-pop mode and the callback, and replays the intro, which reveals the last role display
 * after a delay. A buy click goes through Payment, and on an OK result BuyBack grants, the panel
 * closes and the callback runs. When opened with successpop, game time is paused, and exitPanel
 * unpauses it and opens PanelGameSuccess.
 */
using System.Collections;
using System.Collections.Generic;
using LSDK;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GMGSDK;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine.EventSystems;

public class PanelGiftCarAll : PanelBase
{
    public const string panelName = "PanelGiftTankAll_30";

    /// <summary>
    /// Set by the first OpenPanel call and cleared in OnDestroy; bePanelActive and OpenPanel both
    /// read it, so a destroyed panel is looked up again on the next open.
    /// </summary>
    public static PanelGiftCarAll self = null;

    public GameObject btnBack;

    public GameObject btnBuy;

    public Text costBuy_YG;
    public Text buyDestial;

    public RoleUiShowSingle[] roleUiShowSingle;

    /// <summary>
    /// Seconds passed to Data.self.GameDelayTime before the last roleUiShowSingle entry is
    /// revealed.
    /// </summary>
    public float delayShowRobotTransform = 1;

    /// <summary>
    /// Set by openPanel; when true, exitPanel unpauses time and opens PanelGameSuccess, so it has
    /// to be set before the panel can close.
    /// </summary>
    bool beSuccessPop = false;
    LPayItem payItem = null;

    System.Action successAction = null;
    private int itemID;

    /// <summary>
    /// Static, so it outlives any panel instance; once true, BuyBack returns at once and CheckBuy
    /// returns true without scanning roles.
    /// </summary>
    public static bool beBuyGiftCarAll = false;

    public static bool bePanelActive()
    {
        if (self == null || self.gameObject.activeSelf == false) return false;
        else return true;
    }

    public static void OpenPanel(bool successpop = false, System.Action successAction = null)
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(PanelGiftCarAll.panelName);
            if (panelTF)
            {
                self = panelTF.GetComponent<PanelGiftCarAll>();
            }
        }
        // If GetPanel finds nothing on the first call, self is still null when this line runs.
        self.openPanel(successpop, successAction);
    }

    private void Awake()
    {
        itemID = 110;
        AddEventListener(btnBack, btnBuy);

        // Both labels below are built from this price, so the pay config for item 110 has to exist
        // when Awake runs.
        payItem = PaymentConfig.GetPayConfigItem(itemID, 1);

        string number = payItem.priceInRMB + "元购买";
        costBuy_YG.text = number;
        // The description casts the price to int, while the button label above uses the price as
        // it is.
        string destial = LItemManager.Instance.GetItem(itemID).name + ",仅需" + (int)payItem.priceInRMB + "元全部拥有";
        buyDestial.text = destial;

        if (doUiAniMgr)
        {
            doUiAniMgr.SetInit(false);
        }

        // Each role display is reset once here so ShowDestial always starts from the same state.
        for (var i = 0; i < roleUiShowSingle.Length; i++)
        {
            roleUiShowSingle[i].SetInit();
        }
    }

    void OnDestroy()
    {
        self = null;
    }

    /// <summary>
    /// Called on every open: it restarts the entry animation, hides all role displays with
    /// SetShow(0, false), then starts the delayed reveal.
    /// </summary>
    void ShowDestial()
    {
        if (doUiAniMgr)
        {
            doUiAniMgr.SetInit(false);
            doUiAniMgr.SetDoAni();
        }
        for (var i = 0; i < roleUiShowSingle.Length; i++)
        {
            roleUiShowSingle[i].SetShow(0, false);
        }
        StartCoroutine(DelayShowRobotTransform());
    }
    IEnumerator DelayShowRobotTransform()
    {
        // The nested yield makes this coroutine resume only after GameDelayTime has finished.
        yield return StartCoroutine(Data.self.GameDelayTime(delayShowRobotTransform));

        // Only the last entry is shown, with 44 and true; an empty roleUiShowSingle array would
        // make this index -1.
        roleUiShowSingle[roleUiShowSingle.Length-1].SetShow(44, true);

        // Every entry except the last only plays its particle effect.
        for (var i = 0; i < roleUiShowSingle.Length-1; i++)
        {
            roleUiShowSingle[i].SetShowEffectParticle();
        }
    }

    public void openPanel(bool successpop, System.Action successAction = null)
    {
        // Time is paused before the panel becomes active; exitPanel undoes this only when
        // beSuccessPop is true.
        if (successpop)
            TimeScale.SetPause(true);
        gameObject.SetActive(true);

        beSuccessPop = successpop;
        this.successAction = successAction;
        ShowDestial();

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
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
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
    // In the result delegate, only PayResultCode.OK grants; any other code leaves the panel open
    // and nothing changes.
    Payment.GetInstance.CallBuyItemCharge(itemID, delegate (PayResult payResult, int num, int payType) {
            if (payResult.code == PayResultCode.OK)
            {
                BuyBack();
                Data.self.beChangeRole1 = true;
                exitPanel();
                if (successAction != null)
                {
                    successAction();
                }
            }
        }, itemID, 1);
    }

    /// <summary>
    /// Grants the bundle at most once per flag. It buys the car role for each index below
    /// Data.self._savePlayers.Length that is not owned yet, adds 88888 of item 2 and 300 of item 1,
    /// marks item 110 bought and saves the flag as 1. A second call returns before granting
    /// anything.
    /// </summary>
    public static void BuyBack()
    {
        if (beBuyGiftCarAll)
        {
            return;
        }

        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            if (!GameDataSave.BeHas(RoleType.T_Car, i))
            {
                GameDataSave.BuyRole(RoleType.T_Car, i);
            }
        }
        LItemManager.Instance.AddItem(2, 88888);
        LItemManager.Instance.AddItem(1, 300);

        GameDataSave.BuyItem(110);

        beBuyGiftCarAll = true;
        LPlayerUtils.Save("beBuyGiftCarAll", beBuyGiftCarAll ? 1 : 0);
    }

    /// <summary>
    /// Returns true if the flag is set, or if every car role for each index in _savePlayers is
    /// already owned. In the second case it also sets and saves the flag and marks item 110 bought,
    /// but adds no items. For example, a player who owns all car roles without paying gets true
    /// here, and the flag is saved.
    /// </summary>
    public static bool CheckBuy()
    {
        if (beBuyGiftCarAll)
        {
            return true;
        }

        bool beHasAll = true;
        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            if (!GameDataSave.BeHas(RoleType.T_Car,  i))
            {
                beHasAll = false;
                break;
            }
        }
        if (beHasAll)
        {
            beBuyGiftCarAll = true;
            LPlayerUtils.Save("beBuyGiftCarAll", beBuyGiftCarAll ? 1 : 0);
            GameDataSave.BuyItem(110);
        }

        return beHasAll;
    }
}
