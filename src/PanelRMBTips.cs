/*
 * Handles a real-money purchase of gold or diamonds when the player lacks currency. The static
 * OpenPanel finds the panel through UiMgr if needed and calls showBuyPromptRMB. That method
 * fetches the price and amount from PaymentConfig, then either charges right away or opens the
 * prompt. The stored callback receives Success after a paid purchase and Cancel when the player
 * backs out or the charge fails. On the IsCU channel, Buy opens the game shop instead of charging.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class PanelRMBTips : PanelBase
{
    public const string panelName = "PanelRMBTips";
    public static PanelRMBTips self;

    public Text promptText;
    /// <summary>
    /// Price in yuan from the pay config, inserted into the prompt text.
    /// </summary>
    float costNums;
    /// <summary>
    /// Count of the pack's first reward.
    /// </summary>
    int buyNums;
    int buyItemId;
	int forItemId;
    /// <summary>
    /// Replaced on every showBuyPromptRMB call, so only the latest caller is notified.
    /// </summary>
    Action<PayResultCode> buyBackResult;

    public Button btnBack;
    public Button btnBuy;
    public GameObject btnExit;
    public GameObject btnVideo;
    public Text videoText;
    bool beBuyDiamond;

    /// <summary>
    /// False before the panel was ever found or while it is hidden.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(ItemEnum itemId, int forItemId, Action<PayResultCode> buyBackResult = null)
    {
        OpenPanel((int)itemId, forItemId, buyBackResult);
    }

    /// <summary>
    /// Resolves self from UiMgr when Awake has not run yet.
    /// </summary>
    public static void OpenPanel(int itemId, int forItemId, Action<PayResultCode> buyBackResult = null)
    {
        if (self == null)
        {
            var trans = UiMgr.self.GetPanel(panelName);
            self = trans.GetComponent<PanelRMBTips>();
        }
        self.showBuyPromptRMB(itemId, forItemId, buyBackResult);
    }

    void Awake()
    {
        AddEventListener(btnBack.gameObject, btnBuy.gameObject, btnExit, btnVideo);
		self = this;
    }

    /// <summary>
    /// The video and back buttons are shown as alternatives, based on whether a money ad is
    /// available.
    /// </summary>
    public void openPanel()
    {
		UiMgr.self.panelShowTips.HideAll ();
        gameObject.SetActive(true);
        btnVideo.SetActive(ADManager.instance.GetADType(PushType.Money));
        btnBack.gameObject.SetActive(!ADManager.instance.GetADType(PushType.Money));
        showWord();
    }

    //关闭当前面板
    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Item ids other than the six listed leave the texts unchanged and beBuyDiamond false.
    /// </summary>
    private void showWord()
    {
        beBuyDiamond = false;
        switch (buyItemId)
        {
            case (int)ItemEnum.gold_520:
            case (int)ItemEnum.gold_780:
            case (int)ItemEnum.gold_1040:
                beBuyDiamond = false;
                promptText.text = "您的金币不足，\n是否花费<size=32>" + costNums + "元</size>购买" + buyNums + "金币";
                videoText.text = "免费金币";
                break;

            case (int)ItemEnum.diamond_520:
            case (int)ItemEnum.diamond_1040:
            case (int)ItemEnum.diamond_1560:
                beBuyDiamond = true;
                promptText.text = "您的钻石不足，\n是否花费<size=32>" + costNums + "元</size>购买" + buyNums + "钻石";
                videoText.text = "免费钻石";
                break;
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject || btnExit == go)
        {
            BtnBack();
        }
        else if (go == btnBuy.gameObject)
        {
            BtnBuy();
        }
        else if (go == btnVideo)
        {
            ADManager.instance.SetControlWatchVideo(beBuyDiamond ? WatchVideoType.PromptDiamond : WatchVideoType.PromptMoney, ADSite.钻石金币购买, true, null);
        }
    }
    //商店区
    public void BtnBuy()
    {
        if (LChannelID.IsCU)
        {
            exitPanel();
            if (!PanelGameShop.bePanelActive())
            {
                PanelGameShop.OpenPanel();
            }
            PanelGameShop.self.ShowViewIndex(beBuyDiamond ? 1 : 0);
        }
        else
        {
			Payment.GetInstance.CallBuyItemCharge((int)buyItemId, (PayResult payResult, int num, int payType) =>
            {
                if (payResult.code == PayResultCode.Success)
                {
                    if (buyBackResult != null)
                    {
                        buyBackResult(payResult.code);
                    }
                    exitPanel();
                }
                else
                {
                    BtnBack();
                }
            }, forItemId);
        }
    }
    //选择不购买
    public override void BtnBack()
    {
        exitPanel();

        if (buyBackResult != null)
        {
            buyBackResult(PayResultCode.Cancel);
        }
    }

    //展示RMB购买
    public void showBuyPromptRMB(int itemId, int forItemId, Action<PayResultCode> buyBack)
    {
        // The swap happens before the config lookup, so the price and amount shown match the
        // larger pack.
        if (AldeniaManager.GetInstance.ShowBigGold && itemId == (int)ItemEnum.gold_520)
        {
            itemId = (int)ItemEnum.gold_780;
        }
        buyItemId = itemId;
		this.forItemId = forItemId;
        buyBackResult = buyBack;
        LPayItem payConfigItem = PaymentConfig.GetPayConfigItem(itemId);
        costNums = payConfigItem.priceInRMB;
        // Requires the pack to have at least one reward.
        buyNums = payConfigItem.GetRewards()[0].count;
        // Without the confirmation setting the charge starts at once and the panel is never
        // opened. On this path buyBack is called only on success.
        if (!AldeniaManager.GetInstance.isShowCostConfirm)
        {
            Payment.GetInstance.CallBuyItemCharge(itemId, (PayResult payResult, int num, int payType) =>
            {
                if (payResult.code == PayResultCode.Success)
                {
                    if (buyBackResult != null)
                    {
                        buyBackResult(payResult.code);
                    }
                    exitPanel();          
                }         
            }, forItemId);
            return;
        }
        openPanel();
    }
}
