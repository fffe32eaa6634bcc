/*
 * Offers pay item 110 as a bundle that buys every car role the player does not have yet. Start
 * fills a sprite number and two text labels from the pay config. OpenPanel caches the instance,
 * and openPanel records whether the panel was opened from a success popup and pauses time if so.
 * exitPanel reverses the pause and opens PanelGameSuccess. On an OK payment, BuyBack grants and
 * saves beBuyGiftWD, beChangeRole2 is set, the panel closes and the callback runs.
 */
using LSDK;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GMGSDK;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class PanelGiftRole2WD : PanelBase
{
    public const string panelName = "PanelGiftRole2WD_30";

    public static PanelGiftRole2WD self = null;

    public Button btnBack;

    public Button btnBuy_YG;
    public Button btnBuy_KS;

    public SpriteNumber costNum_YG;
    public Text uiPriceTX_YG;
    public Text uiPriceTX_KS;

    bool beSuccessPop = false;
    LPayItem payItem = null;

    System.Action successAction = null;

    /// <summary>
    /// Static flag shared by BuyBack and CheckBuy; once true, neither of them looks at roles again.
    /// </summary>
    public static bool beBuyGiftWD = false;

    public static void OpenPanel(bool successpop, System.Action successAction = null)
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(PanelGiftRole2WD.panelName);
            if (panelTF)
            {
                self = panelTF.GetComponent<PanelGiftRole2WD>();
            }
        }
        // If GetPanel finds nothing on the first call, self is still null when this line runs.
        self.openPanel(successpop, successAction);
    }

    private void Awake()
    {
        AddEventListener(btnBack.gameObject, btnBuy_KS.gameObject, btnBuy_YG.gameObject);

        // Loaded in Awake so that Start, which runs later, can read the price.
        payItem = PaymentConfig.GetPayConfigItem(110, 1);
    }

    private void Start()
    {
        costNum_YG.setNumber(payItem.priceInRMB);
        // The YG and KS labels get the same text from the same price.
        uiPriceTX_YG.text = "无敌熊二变身,仅需" + payItem.priceInRMB.ToString() + "元全部拥有";
        uiPriceTX_KS.text = "无敌熊二变身,仅需" + payItem.priceInRMB.ToString() + "元全部拥有";
    }

    void OnDestroy()
    {
        self = null;
    }

    public void openPanel(bool successpop, System.Action successAction = null)
    {
        gameObject.SetActive(true);

        beSuccessPop = successpop;
        // Here the panel is made active before time is paused; exitPanel unpauses under the same
        // flag.
        if (beSuccessPop)
            TimeScale.SetPause(true);
        this.successAction = successAction;
    }
    public void exitPanel()
    {
        gameObject.SetActive(false);

        // The flag comes from the most recent openPanel, so reopening without successpop cancels
        // the PanelGameSuccess hand-off.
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
        else if (go == btnBuy_YG.gameObject|| go == btnBuy_KS.gameObject )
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
       // In the result delegate, only PayResultCode.OK grants and closes; any other code leaves
       // the panel as it is.
       Payment.GetInstance.CallBuyItemCharge(110, delegate (PayResult payResult, int num, int payType) {
            if (payResult.code == PayResultCode.OK)
            {
                BuyBack(true);

                Data.self.beChangeRole2 = true;

                exitPanel();
                if (successAction != null)
                {
                    successAction();
                }
            }
        }, 110, 1);
    }

    /// <summary>
    /// Guarded by beBuyGiftWD. It buys the car role for each index below Data.self._saveCar.Length
    /// that is not owned yet, marks item 110 bought and saves the flag as 1. No currency items are
    /// added here.
    /// </summary>
    public static void BuyBack(bool buy)
    {

        if (beBuyGiftWD)
        {
            return;
        }

        for (int i = 0; i < Data.self._saveCar.Length; i++)
        {
            if (!GameDataSave.BeHas(RoleType.T_Car, i))
            {
                GameDataSave.BuyRole(RoleType.T_Car, i);
            }
        }

        GameDataSave.BuyItem(110);

        beBuyGiftWD = true;
        LPlayerUtils.Save("beBuyGiftWD", beBuyGiftWD ? 1 : 0);
    }

    /// <summary>
    /// Counts owning every car role as a purchase. If all indexes are owned, item 110 is marked and
    /// the flag saved, so later calls return true at the first check. If any index is missing, it
    /// returns false and changes nothing.
    /// </summary>
    public static bool CheckBuy()
    {
        if (beBuyGiftWD)
        {
            return true;
        }

        bool beHasAll = true;
        for (int i = 0; i < Data.self._saveCar.Length; i++)
        {
            if (!GameDataSave.BeHas(RoleType.T_Car, i))
            {
                beHasAll = false;
                break;
            }
        }
        if (beHasAll)
        {
            GameDataSave.BuyItem(110);

            beBuyGiftWD = true;
            LPlayerUtils.Save("beBuyGiftWD", beBuyGiftWD ? 1 : 0);
        }
        return beHasAll;
    }
}
