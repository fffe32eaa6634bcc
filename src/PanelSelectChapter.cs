/*
 * The chapter-select screen that links the chapter map with the vehicle, shop, tutorial and gift
 * panels. OpenPanel loads it from UiMgr once and caches it in self. Awake registers its buttons
 * through PanelBase and moves it under the UI canvas. openPanel shows it, starts the first-chapter
 * guide, shows or teaches the YSQ button, pushes the gift box when no tutorial is open, and sets
 * the treasure button. OnButtonClick sends each button to a Btn method; several of these close
 * this panel and bring up PanelCarport with a selection panel. Update hides the gift button once
 * CheckGiftShow turns false.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class PanelSelectChapter :PanelBase{

	public const string panelName = "PanelSelectChapter";
	public static PanelSelectChapter self;

	public Transform btnStartTF;
	public ChaptersMap chapterMap;
	public Transform btnYSQTF;
	public GameObject btnStart;
	public GameObject btnBack;
	public GameObject btnTank;
	public GameObject btnPlane; 
	public GameObject btnLeft;
	public GameObject btnRight;
	public GameObject btnFindTreasure;
	public GameObject btnVip;
    public GameObject btnGift;
    public GameObject btnPackbage;

    /// <summary>
    /// ChapterItem looks entries up by targetType through self, and each chapterImg is indexed by
    /// lock state 0 to 2.
    /// </summary>
    public ChapterBtnType[] chapterImgType;

    [System.Serializable]
	public class ChapterBtnType
	{
		public ChapterTargetType targetType;
		public Sprite[] chapterImg;
	}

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
				self = go.GetComponent<PanelSelectChapter>();
			}
		}
		self.openPanel();
	}
	
	// Use this for initialization
	void Awake () {
		AddEventListener(btnStart, btnBack, btnTank, btnPlane, btnLeft, btnRight, btnFindTreasure, btnVip ,btnGift , btnPackbage);
        // Passing false keeps the panel's local layout instead of preserving its world position
        // under the canvas.
        transform.SetParent(UiMgr.self.uiCanvas.transform, false);

    }

	void OnEnable()
	{
		if (btnFindTreasure && InitSet.self.BeDisappearLottery)
		{
			btnFindTreasure.SetActive(false);
		}
		else if (btnFindTreasure)
		{
			btnFindTreasure.SetActive(true);
		}

		// The gift button is hidden when the channel check is true or both gift packs are bought.
		btnGift.SetActive(CheckGiftShow());
        ADManager.instance.OpenScreenAdvertisement(AD_screen.LevelGoal_screen);
    }
	void Update()
	{
		// Update rechecks only while the button is visible and never shows it again; only the next
		// OnEnable can.
		if (btnGift.activeSelf == false)
		{
			return;
		}

		if (CheckGiftShow() == false)
		{
			btnGift.SetActive(false);
		}
	}

	public void openPanel(){
	    gameObject.SetActive(true);

		// True when GetPassChapterI returns -1, so the next chapter index is 0, and the finger
		// guide points at the start button.
		if (GameDataSave.GetPassChapterI() + 1 == 0)
		{
			PanelTeach.GetPanel().SetFreeTeach(btnStartTF, Vector3.zero, true, TeachFingerDic.F_LeftDown);
		}

		//判断玩家解锁（并且没买）过掠食者飞机之后，现实掠食者飞机按钮
		if (btnYSQTF.GetComponent<BtnYSQ>().beShowYSQBtn)
		{
			// The button appears only after the YSQ tutorial is over; otherwise it stays hidden
			// and the tutorial opens on it.
			if (TeachMgr.self.CheckTeachOver(TeachEnum.Teach_YSQ))
			{
				btnYSQTF.gameObject.SetActive(true);
			}
			else
			{
				btnYSQTF.gameObject.SetActive(false);
				PanelTeach.OpenPanel(TeachEnum.Teach_YSQ, btnYSQTF, GameDataSave.GetPassChapterI() + 1);
			}

		}
		else
		{
			btnYSQTF.gameObject.SetActive(false);
		}
		
		// The gift push waits while a tutorial panel is open, so the two do not overlap.
		if (PanelTeach.bePanelActive() == false)
		{
			ShowPushGift();
		}

		// Repeats the OnEnable check because SetActive(true) on a panel already active does not
		// call OnEnable again.
		if (btnFindTreasure && InitSet.self.BeDisappearLottery)
		{
			btnFindTreasure.SetActive(false);
		}
		else if (btnFindTreasure)
		{
			btnFindTreasure.SetActive(true);
		}
	}
	
	public void exitPanel(){
	    gameObject.SetActive(false);
	}

	protected override void OnButtonClick(GameObject go){
		
		if (go == btnStart)
		{
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Click);

			BtnStart();
		}
		else
		{
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
			if (btnBack != null && go == btnBack)
			{
				BtnBack();
			}
			
			else if (btnLeft != null && go == btnLeft)
			{
				chapterMap.BtnLeft();
			}
			
			else if (btnRight != null && go == btnRight)
			{
				chapterMap.BtnRight();
			}
			
			else if (btnFindTreasure != null && go == btnFindTreasure)
			{
				BtnFindTreasure();
			}
			
			else if (btnTank != null && go == btnTank)
			{
				BtnSelectTank();
			}
			
			else if (btnPlane != null && go == btnPlane)
			{
				BtnSelectPlane();
			}
            else if (btnVip != null && go == btnVip)
            {
                BtnVip();
            }
            else if (btnGift != null && go == btnGift)
            {
                BtnGift();
            }
            else if (btnPackbage != null && go == btnPackbage)
            {
                BtnPackbage();
            }
        }
	}

	public override void BtnBack ()
	{
		AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "载具选择界面");
		exitPanel();
		// Hides the current vehicle model, then reopens the car port with the plane panel;
		// BtnSelectPlane does the same with true.
		PanelCarport.self.vehicleList [Data.self.curCarI].gameObject.SetActive(false);
		PanelSelectPlane.SetPushCar();
		PanelCarport.self.gameObject.SetActive(true);
		PanelCarport.self.ShowVehicle(true);
		PanelSelectPlane.OpenPanel(false);
	}

	public void BtnStart()
	{
        // Passes no target and false, unlike openPanel's call that points the guide at btnStartTF.
        PanelTeach.GetPanel().SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightDown);

		// Always the next unplayed chapter; for example, last passed 4 gives 5.
		Data.self.selectChapterI = GameDataSave.GetPassChapterI() + 1;
		Data.self.SetSaveData();
		PanelLevelGoal.OpenPanel(Data.self.selectChapterI);
        // endlessMode is cleared after the goal panel opens; BtnEndLessGoal does not change it.
        Data.self.endlessMode=false;

    }

	public void BtnSelectTank()
	{
		exitPanel();
		PanelCarport.self.gameObject.SetActive(true);
		PanelCarport.self.ShowDriver(true, false);
		PanelSelectTank.SetPushRole();
		PanelCarport.self.ShowDriver(true, false);
		PanelSelectTank.OpenPanel(true);
	}

	public void BtnSelectPlane()
	{
		exitPanel();
		PanelCarport.self.vehicleList [Data.self.curCarI].gameObject.SetActive(false);
		PanelSelectPlane.SetPushCar();
		PanelCarport.self.gameObject.SetActive(true);
		PanelCarport.self.ShowVehicle(true);
		PanelSelectPlane.OpenPanel(true);
	}

	public void BtnFindTreasure()
	{
		AldeniaManager.GetInstance.SendPageLog(false, "寻宝", "寻宝界面");
		PanelLucky.OpenPanel ();
	}

	public void BtnVip()
	{
		AldeniaManager.GetInstance.SendPageLog(false, "VIP", "双vip界面");
		PanelVip.OpenPanel(PanelVip.VIPShowType.全部);
	}

	public void BtnYSQ()
	{
		PanelTeach.self.SetEndTeach(TeachEnum.Teach_YSQ);
		PanelGiftYSQ.OpenPanel();
	}

	//进入无尽界面
	public void BtnEndLessGoal()
	{
		//结束无尽新手引导
		if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum ==TeachEnum.Teach_EndLess)
		{
			// The endless tutorial is ended only when it is the one on screen.
			PanelTeach.self.SetEndTeach(TeachEnum.Teach_EndLess);
		}
		PanelLevelGoalEndLess.OpenPanel();
	}
    //随身背包
    public  void  BtnPackbage()
    {
        PanelBackPacket.OpenPanel();
    }
    private bool CheckGiftShow()
    {
        // A true channel check hides the gift button whatever was bought.
        if (AldeniaManager.GetInstance.JudgeChannel())
        {
            return false;
        }

        if (PanelGiftRoleAll.CheckBuy() && PanelGiftCarAll.CheckBuy())
        {
            return false;
        }

        return true;
    }

    public void BtnGift()
	{
		if (AldeniaManager.GetInstance.JudgeChannel() == false)
		{
			// The car pack comes first, then the role pack; when both are bought the click does
			// nothing.
			if (PanelGiftCarAll.CheckBuy() == false)
			{
				PanelGiftCarAll.OpenPanel();
			}
			else if (PanelGiftRoleAll.CheckBuy() == false)
			{
				PanelGiftRoleAll.OpenPanel(0);
			}
		}
	}

	//地图界面推送礼包
	void ShowPushGift()
	{
        // The gift box runs with the map-screen path; openPanel calls this only when no tutorial
        // panel is active.
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.地图界面);
    }
}
