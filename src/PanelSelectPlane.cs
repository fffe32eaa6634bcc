/*
 * Vehicle selection screen: it browses cars by Data.self.curCarI, shows sort, position dots and
 * action buttons, and routes the start button either into the game or into a purchase flow.
 * OpenPanel finds and caches the panel, stores a button delay and activates it. OnEnable then
 * adapts the start button and toggles optional buttons, and openPanel refreshes the details and
 * shows pushed gifts. PanelCarport gates input through its flags and animates the model change
 * requested after each switch. Back leads to chapter select or to the tank panel, depending on
 * showSelectChapter.
 */
using System;
using UnityEngine;
public class PanelSelectPlane:PanelBase
{
	public const string panelName="PanelSelectCar";
	public static PanelSelectPlane self;
    /// <summary>
    /// Delay handed to roleBtnContrl.ShowBtn; OpenPanel sets it on each open.
    /// </summary>
    float waitShowBtnTime = 0;
	public SpriteNumber powerNums;
	public SortCompent sortCompent;
	public SelectPoint selectPoints;
	public RoleBtnContrl roleBtnContrl;
	public SlideEventTrigger slideEventTrigger;

	public GameObject btnBack,btnStart,btnLeft,btnRight,
	btnFindTreasure,btnVip,btnUnLock,
	btnRepair,btnUpgrade,btnMaxLevel,btnExchange,
	btnMember,rabbitTip,btnVideo;
	
	[System.NonSerialized]
	public bool showSelectChapter=false;
	
	[System.NonSerialized]
	public bool canClick=false;
	
	/// <summary>
	/// Car index at which the unlock button gets a teaching finger.
	/// </summary>
	int pushRoleI=0;

    public static void SetPushCar()
    {
        // The push index is 1-based and -1 means none, so a result of 3 selects car 2 if it is not
        // yet owned. Otherwise, when beChangeRole2 is set, the best car is selected once and the
        // flag is cleared.
        int listRoleI = Constant.self.GetPushRole(RoleType.T_Car, GameDataSave.GetPassChapterI() + 2);
        if (listRoleI != -1 && !GameDataSave.BeHas(RoleType.T_Car, listRoleI - 1))
        {
            Data.self.curCarI = listRoleI - 1;
            Data.self.SetSaveData();
        }
        else if(Data.self.beChangeRole2)
        {
            int index = Data.self.GetBestRole(RoleType.T_Car);
            Data.self.beChangeRole2 = false;
            Data.self.curCarI = index;
            Data.self.SetSaveData();
        } 
    }

	public static bool bePanelActive()
	{
		if(self==null || !self.gameObject.activeSelf)
		{
			return false;
		}

		return true;
	}
	
	public static void OpenPanel(bool showSelectChapter,bool showproperty=false,bool bebacktank=false,float waitShowBtnTime=0)
	{
		if(self==null)
		{
		    Transform pTF=UiMgr.self.GetPanel(panelName);
			if(pTF)
			{
				self=pTF.GetComponent<PanelSelectPlane>();
			}
		}
        // Set before openPanel, which reads it when refreshing details.
        self.waitShowBtnTime = waitShowBtnTime;
		self.openPanel(showSelectChapter,showproperty,bebacktank);
	}
	
	void Awake()
	{
		AddEventListener(btnBack,btnStart,btnLeft,btnRight,
		                 btnFindTreasure,btnVip,btnUnLock,
		                 btnRepair,btnUpgrade,btnMaxLevel,btnExchange,
		                 btnMember,btnVideo);
		slideEventTrigger.setMoveAction(BtnLeft,BtnRight,BtnClickRole);

        // Captured once so OnEnable scales from the original size instead of compounding 0.8 on
        // each enable.
        initStartScale = btnStart.transform.localScale; 
	}

    Vector3 initStartScale; 
	void OnEnable()
	{
		// Screens whose GetScreen ratio is under 1.68 get a start button at 80% size.
		float per = Tool.GetScreen();
        if (per < 1.68)
        { 
            btnStart.transform.localScale = initStartScale * 0.8f;
        }
        else
        {
            btnStart.transform.localScale = initStartScale;
        }
		if(btnFindTreasure && InitSet.self.BeDisappearLottery)
		{
			btnFindTreasure.gameObject.SetActive(false);
		}
		else if(btnFindTreasure)
		{
			btnFindTreasure.gameObject.SetActive(true);
		}
        // The tip shows only while GetPassChapterI is below 0.
        rabbitTip.SetActive(GameDataSave.GetPassChapterI() < 0);
        // Visibility follows ADManager.GetADType for this push type.
        btnVideo.SetActive(ADManager.instance.GetADType(PushType.免费获得10钻石));
	}

	public void openPanel(bool showSelectChapter,bool showproperty,bool bebacktank)
	{
		this.gameObject.SetActive(true);

		this.showSelectChapter=showSelectChapter;

		showDetials(false, waitShowBtnTime);

        // A GetPassChapterI of -1 puts the teaching finger on the start button.
        if (GameDataSave.GetPassChapterI() + 1 == 0)
        {
            PanelTeach.GetPanel().SetFreeTeach(btnStart.transform, Vector3.zero, true, TeachFingerDic.F_LeftDown);
        }

		ShowPushGift();
	}
	
	public void exitPanel()
	{
		this.gameObject.SetActive(false);
	}

	public void showDetials(bool change, float waitShowBtnTime = 0)
	{
		sortCompent.showSort(RoleType.T_Car,Data.self.curCarI);
		selectPoints.init(Data.self.curCarI,Data.MaxCar);
        roleBtnContrl.ShowBtn(RoleType.T_Car, Data.self.curCarI, false, waitShowBtnTime);

        // Once GetPassChapterI is 0 or more, the finger moves to the unlock button for car
        // pushRoleI and is cleared for any other car.
        if (GameDataSave.GetPassChapterI() + 1 > 0)
        {
            if (pushRoleI == Data.self.curCarI)
            {
                PanelTeach.GetPanel().SetFreeTeach(roleBtnContrl.btnUnLock.transform, Vector3.zero, true, TeachFingerDic.F_LeftDown);
            }
            else
            {
                PanelTeach.GetPanel().SetFreeTeach(null);
            }
        }
    }

	protected override void OnButtonClick(GameObject go)
	{
		// Start, back, left and right return early because each handles its own gating and sound;
		// every other button plays the back sound first.
		if(go==btnStart)
		{
			BtnStart();
			return;
		}
		else if(go==btnBack)
		{
			BtnBack();
			return;
		}
		else if(go==btnLeft)
		{
			BtnLeft();
			return;
		}
		else if(go==btnRight)
		{
			BtnRight();
			return;
		}
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		if(go==btnFindTreasure)
		{
			BtnFindTreasure();
		}
		else if(go==btnUnLock)
		{
			roleBtnContrl.BtnUnLock();
		}
		else if(go==btnRepair)
		{
			roleBtnContrl.BtnRepair();
		}
		else if(go==btnUpgrade)
		{
			roleBtnContrl.BtnLoadProperty();
		}
		else if(go==btnVip)
		{
			BtnVip();
		}
		else if(go==btnMaxLevel)
		{
			roleBtnContrl.BtnMaxLv();
		}
		else if(go==btnExchange)
		{
			roleBtnContrl.BtnExchange();
		}
		else if(btnMember && go==btnMember)
		{
			BtnRabbit();
		}
		else if(go==btnVideo)
		{
			ADManager.instance.SetControlWatchVideo(WatchVideoType.免费获得10钻石,ADSite.载具选择, true, null);
		}
	}

	public override void BtnBack()
	{
		if(!PanelCarport.self.isCanClickVehicleBackBtn)
			return;
		else
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		
		if(showSelectChapter)
        {
            AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "关卡界面");
        }
        else
        {
            AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "主角选择界面");
        }

		exitPanel();

		// From the chapter flow, an unowned car is replaced by the index from GetRoleILock before
		// the chapter panel opens. Otherwise the carport switches to the driver and the tank panel
		// opens with a 2-second button delay.
		if(showSelectChapter)
		{
			if(!GameDataSave.BeHas(RoleType.T_Car,Data.self.curCarI))
			{
				Data.self.curCarI=Data.self.GetRoleILock(RoleType.T_Car);
			}
			
			PanelSelectChapter.OpenPanel();
			PanelCarport.self.gameObject.SetActive(false);
		}
		else
		{
			PanelCarport.self.gameObject.SetActive(true);
            PanelCarport.self.SetShowVehicleToDriver();

			PanelSelectTank.OpenPanel(false,false,true,2);
		}
	}
	
	public void BtnStart()
	{
		if(!PanelCarport.self.isCanClickVehicleStartBtn)
			return;
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
		
		PanelTeach.GetPanel().SetFreeTeach(null);
		
		// For an unowned car this shows a tip and reverts, or, when bePopRole is set, opens a
		// purchase flow chosen by cost currency and user type.
		if(!GameDataSave.BeHas(RoleType.T_Car,Data.self.curCarI))
		{
			if(!AldeniaManager.GetInstance.bePopRole)
			{
                UiMgr.self.panelShowTips.ShowWordTips(LItemManager.Instance.GetItem(ItemID.GetRoleItemID(RoleType.T_Car, Data.self.curCarI)).name + "尚未购买");
				int lastCarI = Data.self.curCarI;
				// Falls back to the index from GetRoleILock and refreshes the view and the model.
				Data.self.curCarI = Data.self.GetRoleILock(RoleType.T_Car);

				changeRoleShow(false);
			}
			else
			{
                AldeniaManager.GetInstance.SendPageLog(false, "开始", "单角色购买界面");

                RoleCost allCost=RoleDataConfig.self.GetUnLockCost(RoleType.T_Car,Data.self.curCarI);
				// RMB cost opens PanelPushBuyCar for special users and PanelBuyRoleTips for
				// everyone else.
				if(allCost.buyRoleCost.costItemEnum==ItemEnum.RMB)
				{
                    if (Data.self.CheckSpecialUser())
                    {
                        PanelPushBuyCar.OpenPanel(Data.self.curCarI, false, null, null);
                    }
                    else
                    {
                        PanelBuyRoleTips.OpenPanel(RoleType.T_Car, Data.self.curCarI);
                    }
				}
				else
				{
                    // For other currencies, enough funds open the buy tips; when funds are short,
                    // special users get a gift panel and everyone else gets the buy tips.
                    if (Payment.GetInstance.GetIsEnough((int)allCost.buyRoleCost.costItemEnum, allCost.buyRoleCost.costNum))
                    {
                        PanelBuyRoleTips.OpenPanel(RoleType.T_Car, Data.self.curCarI);
                    }
                    else
                    {
                        // Gift panel type is 117 for a diamond cost and 115 for any other
                        // currency.
                        int type = allCost.buyRoleCost.costItemEnum == ItemEnum.Diamond ? 117 : 115;
                        int id = ItemID.GetRoleItemID(RoleType.T_Car, Data.self.curCarI);
                        if (Data.self.CheckSpecialUser())
                        {
                            PanelGiftNoNormal.OpenPanel(type, RoleType.T_Sheep, 0, delegate ()
                            {
                                // The callback spends the cost and grants the car only if UseItem
                                // succeeds.
                                if (LItemManager.Instance.UseItem((int)allCost.buyRoleCost.costItemEnum
                                    , allCost.buyRoleCost.costNum, LogData.Get(LPayReason.购买道具, id)))
                                {
                                    GameDataSave.BuyRole(RoleType.T_Car, Data.self.curCarI);
                                }
                            });
                        }
                        else
                        {
                            PanelBuyRoleTips.OpenPanel(RoleType.T_Car, Data.self.curCarI);
                        }
                    }
				}
			}
		}
		else
		{
            AldeniaManager.GetInstance.SendPageLog(false, "开始", "关卡界面");
            // For an owned car, this closes this panel and the carport and starts loading game
            // data.
            exitPanel();
			UiMgr.self.loadGameData();	
			PanelCarport.self.gameObject.SetActive(false);
		}
	}
	
	public void BtnLeft()
	{
		if(PanelCarport.self.beChangeVehicleAni)
			return;
		else
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		
		Data.self.curCarI--;
		if(Data.self.curCarI<0)
		{
			// Wraps to the last car: with MaxCar 5, index 0 becomes 4; BtnRight wraps 4 back to 0.
			Data.self.curCarI=(Data.MaxCar-1);
		}
		changeRoleShow(false);
	}
	
	public void BtnRight()
	{
		if(PanelCarport.self.beChangeVehicleAni)
			return;
		else
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		
		Data.self.curCarI++;
		if(Data.self.curCarI>=Data.MaxCar)
		{
			Data.self.curCarI=0;
		}
		changeRoleShow(true);
	}

	public void BtnFindTreasure()
	{
        AldeniaManager.GetInstance.SendPageLog(false, "寻宝", "寻宝界面");
		PanelLucky.OpenPanel();
	}

	public void BtnVip()
	{
		AldeniaManager.GetInstance.SendPageLog(false, "VIP", "双vip界面");
		PanelVip.OpenPanel(PanelVip.VIPShowType.全部);
	}

	public void BtnClickRole()
	{
		if(PanelCarport.self.beChangeVehicleAni)
			return;

		PanelCarport.self.SetShowSpeicalAnima(false);
	}

	public void BtnRabbit()
	{
		AldeniaManager.GetInstance.SendPageLog(false, "伙伴", "伙伴界面");

        // Both this panel and the carport are hidden before the member panel opens with the
        // current player index.
        PanelCarport.self.gameObject.SetActive(false);
        exitPanel();

		PanelSelectMember.OpenPanel(false, showSelectChapter, Data.self.curPlayerI);
	}

	void changeRoleShow(bool right)
	{
		canClick=false;
		
		// Saves the new index before refreshing the UI and asking PanelCarport to swap the model.
		Data.self.SetSaveData();
		
		showDetials(false);
        PanelCarport.self.SetChangeVehicle();
	}

	void ShowPushGift()
	{
		ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.载具界面);
	}
}
