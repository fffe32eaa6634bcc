/*
 * Sells the player the shortfall of one item, paid with another item, and offers a real-money
 * top-up when that item is also short. OpenPanel finds the shared instance through UiMgr and calls
 * openPanel. openPanel stores the shortfall and the success callback, shows the panel and fills
 * the labels through ShowDetials. ShowDetials stores payData and payPrice, which BtnBuy later
 * spends. A completed purchase adds the bought item, hides the panel and runs the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PanelDadgeTips : PanelBase
{
    public const string panelName = "PanelDadgeTips";
    /// <summary>
    /// Filled on the first OpenPanel call from the panel that UiMgr returns for panelName, and
    /// reused after that.
    /// </summary>
    public static PanelDadgeTips self;
    public GameObject payDiamond;
    public Image buyItemImg_Diamond;
    public SpriteNumber buyNum_Diamond;
    public SpriteNumber payNum_Diamond;
    public GameObject payCoin;
    public Image buyItemImg_Coin;
    public SpriteNumber buyNum_Coin;
    public SpriteNumber payNum_Coin;

    public Text tip_Need;
    public Text tip_Need2;

    public GameObject btnBack;
    public GameObject btnBuy;
    /// <summary>
    /// buyItemID, needNum, payPrice and payData are set when the panel opens and read again by
    /// BtnBuy, so BtnBuy depends on the values from the latest open.
    /// </summary>
    int buyItemID;
    int needNum;

    int payPrice;

    PaymentData payData;
    Action successAction;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// buyNum is the total amount the caller needs, not the amount to buy; successAction runs only
    /// after the items have been granted.
    /// </summary>
    public static void OpenPanel(int buyItemId, int buyNum, Action successAction)
    {
        if (self == null)
        {
            var panel = UiMgr.self.GetPanel(panelName);
            if (panel)
            {
                self = panel.GetComponent<PanelDadgeTips>();
            }
        }
        self.openPanel(buyItemId, buyNum, successAction);
    }

    void Awake()
    {
        AddEventListener(btnBack, btnBuy);
    }

    void openPanel(int _buyItemId, int _buyNum, Action _successAction)
    {
        buyItemID = _buyItemId;
        // Only the shortfall is sold: needing 5 while owning 2 gives needNum 3.
        needNum = _buyNum - LItemManager.Instance.GetItem(buyItemID).Count;
        successAction = _successAction;
        gameObject.SetActive(true);
        ShowDetials();
    }

    void ShowDetials()
    {
        tip_Need.text = "您的" + LItemManager.Instance.GetItem(buyItemID).name + "不足";

        // The price is looked up for one unit and then multiplied, so a unit price of 20 with
        // needNum 3 gives payPrice 60.
        LPayItem payItem = PaymentConfig.GetPayConfigItem(buyItemID, 1, DealPayReason.AbilityBuy);
        payData = PaymentConfig.GetPayItem(payItem, PayType.TextPay);
        payPrice = needNum * (int)payData.payPrice;

        buyNum_Coin.setNumber(needNum);
        buyNum_Diamond.setNumber(needNum);

        buyItemImg_Diamond.sprite = Constant.getItemImg(buyItemID);
        buyItemImg_Coin.sprite = Constant.getItemImg(buyItemID);

        payNum_Diamond.setNumber(payPrice);
        payNum_Coin.setNumber(payPrice);

        // payItemId decides which price row is visible: 1 shows the diamond row, 2 shows the coin
        // row, and any other id hides both.
        payDiamond.SetActive(payData.payItemId == 1);
        payCoin.SetActive(payData.payItemId == 2);

        // The owned count must be strictly greater than the price. With payPrice 60 and exactly 60
        // owned, the top-up message below is shown.
        if (payPrice < LItemManager.Instance.GetItem(payData.payItemId).Count)
        {
            tip_Need2.text = "是否花费" + payPrice + LItemManager.Instance.GetItem(payData.payItemId).name+"购买"+needNum+ LItemManager.Instance.GetItem(buyItemID).name;
        }
        else
        {
            // The top-up offer reads pay config 117 when paying with item 1 and 115 otherwise, and
            // shows that config's RMB price and the count of its first reward.
            int id = payData.payItemId == 1 ? 117 : 115;
            LPayItem lpItem = PaymentConfig.GetPayConfigItem(id, 1, DealPayReason.AbilityBuy);
            int wordBuyNum = lpItem.GetRewards()[0].count;
            tip_Need2.text = LItemManager.Instance.GetItem(payData.payItemId).name + "不足，是否花费<size=30>" + lpItem.priceInRMB + "元</size>购买" + wordBuyNum + LItemManager.Instance.GetItem(payData.payItemId).name;
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        
        if (go == btnBack)
        {
            BtnBack();
        }
        else if (btnBuy && btnBuy == go)
        {
            BtnBuy();
        }
    }

    public override void BtnBack()
    {
        gameObject.SetActive(false);
    }

    void BtnBuy()
    {
        // Direct path: UseItem's result decides whether the item is granted without any charge.
        if (LItemManager.Instance.UseItem(payData.payItemId, payPrice, LogData.Get(LPayReason.AbilityBuy, buyItemID, payPrice)))
        {
            LItemManager.Instance.AddItem(buyItemID, needNum);
            BtnBack();
            if (successAction != null)
            {
                successAction();
            }
            return;
        }

        // On the IsCU channel no charge is started. The shop is opened instead at tab 1 for item
        // 1, or tab 0 otherwise.
        if (LChannelID.IsCU)
        {
            BtnBack();
            if (!PanelGameShop.bePanelActive())
            {
                PanelGameShop.OpenPanel();
            }
            PanelGameShop.self.ShowViewIndex(payData.payItemId == 1 ? 1 : 0);
            return;
        }

        int payId = payData.payItemId == 1 ? 117 : 115;

        // After a successful charge the spend is tried again. The panel closes on success even if
        // that second spend fails. On any other result code the panel stays open.
        Payment.GetInstance.CallBuyItemCharge(payId, delegate(PayResult payResult, int num, int payType)
        {
            if (payResult.code == PayResultCode.PAY_SUCCESS)
            {
                if (LItemManager.Instance.UseItem(payData.payItemId, payPrice, LogData.Get(LPayReason.AbilityBuy, buyItemID, payPrice)))
                {
                    LItemManager.Instance.AddItem(buyItemID, needNum);
                    if (successAction != null)
                    {
                        successAction();
                    }
                }
                BtnBack();
            }

        }, buyItemID, 1, LPayReason.AbilityBuy);
    }
}
