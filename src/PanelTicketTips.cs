/*
 * Shows a purchase prompt when the player lacks an item, and buys the shortfall with a configured
 * currency. OpenPanel caches the panel, stores the item id and callback, and works out the missing
 * count from current stock. ShowDetials prices that count from the payment config and picks which
 * cost group and prompt text to show. BtnBuy spends the currency and grants the items. If the
 * currency is short, it sends the player to the shop or to a real-money charge, and retries the
 * spend after a successful charge. successAction runs only after items have been granted.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PanelTicketTips : PanelBase
{
    public const string panelName = "PanelTicketTips";

    public static PanelTicketTips self;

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
    public GameObject btnExit;

    public GameObject btnVideo;
    public Text videoText;
    
    /// <summary>
    /// Set by openPanel and ShowDetials and read again by BtnBuy, so the prompt and the purchase
    /// use the same count and price.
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
    /// 打开购买道具界面
    /// </summary>
    public static void OpenPanel(int buyItemId, int buyNum, Action successAction)
    {
        if (self == null)
        {
            Transform t = UiMgr.self.GetPanel(panelName);
            if (t)
            {
                self = t.GetComponent<PanelTicketTips>();
            }
        }
        self.openPanel(buyItemId, buyNum, successAction);
    }

    void Awake()
    {
        AddEventListener(new GameObject[] { btnBack, btnBuy, btnExit, btnVideo });
    }

    private void openPanel(int _buyItemId, int _buyNum, Action _successAction)
    {
        buyItemID = _buyItemId;
        // This is the shortfall, not the total: asking for 5 while holding 2 gives needNum 3.
        needNum = _buyNum -  LItemManager.Instance.GetItem(buyItemID).Count;
        successAction = _successAction;
        gameObject.SetActive(true);
        ShowDetials();
    }

    private void ShowDetials()
    {
        tip_Need.text = "您的" + LItemManager.Instance.GetItem(buyItemID).name + "不足";

        LPayItem _payItem = PaymentConfig.GetPayConfigItem(buyItemID, 1);
        // Gets the unit price for one item under PayType.SpecialCoin. The total is that price,
        // truncated to int, times needNum; for example, 3 items at 10 give 30.
        payData = PaymentConfig.GetPayItem(_payItem, PayType.SpecialCoin);
        payPrice = needNum * (int)payData.payPrice;
        buyNum_Coin.setNumber(needNum);
        buyNum_Diamond.setNumber(needNum);
        
        buyItemImg_Diamond.sprite =Constant.getItemImg(buyItemID);
        buyItemImg_Coin.sprite = Constant.getItemImg(buyItemID);
        payNum_Diamond.setNumber(payPrice);
        payNum_Coin.setNumber(payPrice);
        // Only the cost group matching the pay item is visible: pay item id 1 shows the payDiamond
        // group and id 2 shows the payCoin group.
        payDiamond.SetActive(payData.payItemId == 1);
        payCoin.SetActive(payData.payItemId == 2);
        // If the player holds enough of the pay item, the prompt offers the direct trade.
        // Otherwise it advertises the charge pack BtnBuy would request, with that pack's RMB price
        // and the count of its first reward.
        if (payPrice <= LItemManager.Instance.GetItem(payData.payItemId).Count)
        {
            tip_Need2.text = string.Format("是否花费{0}{1}购买{2}{3}", 
                payPrice, 
                LItemManager.Instance.GetItem(payData.payItemId).name, 
                needNum, 
                LItemManager.Instance.GetItem(buyItemID).name);
        }
        else
        {
            // BtnBuy repeats this same id choice, so the pack advertised here is the pack that
            // gets charged.
            int _selectId = payData.payItemId == 1 ? 117 : 115;
            LPayItem _selectPayItem = PaymentConfig.GetPayConfigItem(_selectId, 1);
            int _btnCount = _selectPayItem.GetRewards()[0].count;

            tip_Need2.text = string.Format("{0}不足，是否花费<size=30>{1}元</size>购买{2}{3}",
                LItemManager.Instance.GetItem(payData.payItemId).name,
                _selectPayItem.priceInRMB,
                _btnCount,
                LItemManager.Instance.GetItem(payData.payItemId).name);
        }
    }


    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack)
        {
            BtnBack();
            return;
        }
        else if (btnBuy && btnBuy == go)
        {
            BtnBuy();
            return;
        }
    }

    public override void BtnBack()
    {
        gameObject.SetActive(false);
    }

    private void BtnBuy()
    {
        // Spends payPrice of the pay item; a failed spend means the player does not have enough
        // currency.
        if (LItemManager.Instance.UseItem(payData.payItemId, payPrice, LogData.Get((LPayReason)1, buyItemID, payPrice, -1)))
        {
            LItemManager.Instance.AddItem(buyItemID, needNum);
            BtnBack();
            if (successAction != null) successAction();
        }
        else
        {
            // On this channel the prompt closes and the shop opens on tab 1 for pay item 1, or on
            // tab 0 otherwise.
            if (LChannelID.IsCU)
            {
                BtnBack();
                if (!PanelGameShop.bePanelActive())
                {
                    PanelGameShop.OpenPanel();
                }
                PanelGameShop.self.ShowViewIndex(payData.payItemId == 1 ? 1 : 0);
            }
            else
            {
                int payId = payData.payItemId == 1 ? 117 : 115;
                // The callback runs after the charge. On success it retries the same spend and
                // grant, then closes the panel even if that retry fails. On any other result the
                // panel stays open.
                Payment.GetInstance.CallBuyItemCharge(payId, (PayResult payResult, int num, int payType) =>
                {
                    if (payResult.code == PayResultCode.SUCCESS)
                    {
                        if (LItemManager.Instance.UseItem(payData.payItemId, payPrice, LogData.Get((LPayReason)1, buyItemID, payPrice, -1)))
                        {
                            LItemManager.Instance.AddItem(buyItemID, needNum);
                            if (successAction != null) successAction();
                        }
                        BtnBack();
                    }
                }, buyItemID);
            }
        }
    }
}
