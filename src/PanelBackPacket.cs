/*
 * An inventory panel that fills a fixed set of slot views from a configured item list. Awake
 * builds one ItemShowTrans per child of itemShowContect from its "di", "itemImg" and "itemNum"
 * children. ShowDetials then pairs slot i with itemShowList[i] and shows the sprite and owned
 * count, marking extra slots empty. OpenPanel loads the panel from UiMgr on first use and caches
 * it in self. BtnItem opens PanelBackPacketTips, which calls ShowDetials again after a purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PanelBackPacket : PanelBase {

	public const string panelName = "PanelBackPacket";
	public static PanelBackPacket self;

	public Transform itemShowContect;
	public Sprite bgImg_None;

	public List<ItemShow> itemShowList;
	[System.Serializable]
	public class ItemShow
	{
		public ItemEnum itemId;
		public Sprite bgImg;
		public int index;
	}
	public List<ItemShowTrans> itemShowTrans = new List<ItemShowTrans>();
	[System.Serializable]
	public class ItemShowTrans
	{
		public Image itemImg;
		public  Text itemNum;
		public Image itemBg;
		public int itemIndex;
		public ItemEnum itemID;
	}

	public GameObject btnBack;
	public GameObject btnOK;

	public static bool bePanelActive()
	{
		if (self == null || self.gameObject.activeSelf == false)
		{
			return false;
		}
		return true;
	}

	public static void OpenPanel()
	{
		if (self == null)
		{
			Transform go = UiMgr.self.GetPanel(panelName, (int)UiMgr.UiType.UITYPE_UICTRL);
			if (go)
			{
				self = go.GetComponent<PanelBackPacket>();
			}
		}
		self.openPanel();
	}

	// Use this for initialization
	void Awake () {
		AddEventListener(btnOK, btnBack);
		// Clearing drops any entries serialized in the inspector, so the list matches the child
		// slots one to one.
		itemShowTrans.Clear();
		for (int i = 0; i < itemShowContect.childCount; i ++)
		{
			ItemShowTrans temp = new ItemShowTrans();
			temp.itemBg = itemShowContect.GetChild(i).Find("di").GetComponent<Image>();
			temp.itemImg = itemShowContect.GetChild(i).Find("itemImg").GetComponent<Image>();
			temp.itemNum = itemShowContect.GetChild(i).Find("itemNum").GetComponent<Text>();
			itemShowTrans.Add(temp);
		}
	}

	public void openPanel()
	{
		gameObject.SetActive(true);
		ShowDetials();
	}

	public void ShowDetials()
	{
		for (int i = 0; i < itemShowTrans.Count; i ++)
		{
			// Slots past the end of itemShowList get the empty background, and their image and
			// count are hidden.
			if (i < itemShowList.Count)
			{
				itemShowTrans[i].itemIndex = i;
				itemShowTrans[i].itemID = itemShowList[i].itemId;
				itemShowTrans[i].itemBg.sprite = itemShowList[i].bgImg;
				itemShowTrans[i].itemImg.sprite = Constant.getItemImg((int)itemShowList[i].itemId);
				// Counts are read from LItemManager only here, so they change on screen only when
				// ShowDetials runs again.
				itemShowTrans[i].itemNum.text = LItemManager.Instance.GetItem((int)itemShowList[i].itemId).Count.ToString();
			}
			else
			{
				itemShowTrans[i].itemBg.sprite = bgImg_None;
				itemShowTrans[i].itemImg.gameObject.SetActive(false);
				itemShowTrans[i].itemNum.gameObject.SetActive(false);
			}
		}
	}

	public void exitPanel()
	{
		gameObject.SetActive(false);
	}

	protected override void OnButtonClick (GameObject go)
	{
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		// Back and OK both just close the panel.
		if (btnBack != null && go == btnBack)
		{
			BtnBack();
		}
		else if (btnOK != null && go == btnOK)
		{
			BtnBack();
		}
	}

	public override void BtnBack ()
	{
		exitPanel();
	}
	
	public void BtnItem(int index)
	{
		// A click on a slot past the configured list, such as an empty slot, does nothing.
		if (index >= itemShowList.Count)
		{
			return;
		}
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		PanelBackPacketTips.OpenPanel((int)itemShowList[index].itemId, itemShowList[index].bgImg, itemShowList[index].index);
	}

}
