/*
 * A detail popup for one inventory item, with a button to buy it for currency. openPanel stores
 * the item id, shows one of the itemName labels by index, and looks up the price through
 * PaymentConfig, keeping it in payData for BtnBuy. BtnBuy spends the currency through LItemManager
 * and adds the item. When spending fails it opens PanelRMBTips to recharge and retries in the
 * callback. After a successful buy it refreshes its own text and, if open, PanelBackPacket.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBackPacketTips : PanelBase {

	public const string panelName = "PanelBackPacketTips";
	public static PanelBackPacketTips self;

	public Image bgImg;
	public Image itemImg;
	public Text[] itemName;
	public Text itemNum;
	public Text itemTips;
	public ShowCostBtn costBuy; // 购买花费

	public GameObject btnBack;
	public GameObject btnBuy;

	/// <summary>
	/// Set by openPanel and read by ShowDetials and BtnBuy, so openPanel has to run first.
	/// </summary>
	int itemID;
	PaymentData payData;

	public static bool bePanelActive()
	{
		if (self == null || self.gameObject.activeSelf == false)
		{
			return false;
		}
		return true;
	}

	public static void OpenPanel(int itemID, Sprite bgImg, int index)
	{
		if (self == null)
		{
			Transform go = UiMgr.self.GetPanel(panelName, (int)UiMgr.UiType.UITYPE_UICTRL);
			if (go)
			{
				self = go.GetComponent<PanelBackPacketTips>();
			}
		}
		self.openPanel(itemID, bgImg, index);
	}

	// Use this for initialization
	void Awake () {
		AddEventListener(btnBuy, btnBack);
	}

	public void openPanel(int _itemID, Sprite _bgImg, int _index)
	{
		gameObject.SetActive(true);
		itemID = _itemID;
		bgImg.sprite = _bgImg;
		// All labels are hidden, then only _index is shown; _index has to be within itemName.
		for (int i = 0; i < itemName.Length; i ++)
		{
			itemName[i].gameObject.SetActive(false);
		}
		itemName[_index].gameObject.SetActive(true);

		itemName[_index].text = LItemManager.Instance.GetItem(itemID).name;
		itemImg.sprite = Constant.getItemImg(itemID);
		// payData gives the currency item (payItemId), its cost (payPrice) and how many of itemID
		// one purchase grants (buyNum).
		LPayItem lPayItemBuy = PaymentConfig.GetPayConfigItem(itemID, 1, DealPayReason.Buy_Items, true);
		payData = PaymentConfig.GetPayItem(lPayItemBuy, PayType.Diamond);
		costBuy.SetShowCost(payData.payItemId, (int)payData.payPrice, "");

		ShowDetials();
	}

	public void ShowDetials()
	{
		itemNum.text = "拥有数量：" + LItemManager.Instance.GetItem(itemID).Count.ToString();
		itemTips.text = LItemManager.Instance.GetItem(itemID).description;
	}

	public void exitPanel()
	{
		gameObject.SetActive(false);
	}

	protected override void OnButtonClick (GameObject go)
	{
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		if (btnBack != null && go == btnBack)
		{
			BtnBack();
		}
		else if (btnBuy != null && go == btnBuy)
		{
			BtnBuy();
		}
	}

	public override void BtnBack ()
	{
		exitPanel();
	}

	public void BtnBuy()
	{
		// The item is granted only when UseItem succeeds in spending the price.
		if(LItemManager.Instance.UseItem(payData.payItemId, (int)payData.payPrice, LogData.Get(LPayReason.Buy_Items, itemID)))
		{
			LItemManager.Instance.AddItem(itemID, payData.buyNum);
			ShowDetials();
			if (PanelBackPacket.bePanelActive())
			{
				PanelBackPacket.self.ShowDetials();
			}
		}
		else
		{
			// Shortfall, for example a price of 50 with 20 owned gives 30; it picks the recharge
			// offer.
			int ownRmbNum = ((int)payData.payPrice - LItemManager.Instance.GetItem(payData.payItemId).Count);
			ItemEnum diamondID = Data.self.GetPayChargeID(payData.payItemId, ownRmbNum);
			//钻石不足时打开充值界面
			PanelRMBTips.OpenPanel(diamondID, itemID, payResule => {
				// The lambda reads payData and itemID from the fields when it runs. It retries the
				// spend only on a Success result, then grants and refreshes as in the direct path.
				if (payResule == PayResultCode.Success && LItemManager.Instance.UseItem(payData.payItemId, (int)payData.payPrice, LogData.Get(LPayReason.Buy_Items, itemID)))
				{
					LItemManager.Instance.AddItem(itemID, payData.buyNum);
					ShowDetials();
					if (PanelBackPacket.bePanelActive())
					{
						PanelBackPacket.self.ShowDetials();
					}
				}
			});
		}

	}
}
