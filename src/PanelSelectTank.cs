/*
 * Runs the driver selection screen for RoleType.T_Sheep. The selected index lives in
 * Data.self.curPlayerI, which is saved and shared with PanelCarport. OpenPanel finds the shared
 * instance and stores a button delay, and openPanel shows the panel, redraws through showDetials
 * and either plays the one-time companion intro or shows a gift box. Left and right change the
 * index with wrap-around and go through changeRoleShow, which saves, redraws and animates the
 * carport. BtnStart sends an unowned driver into one of several purchase panels, or moves an owned
 * driver on to chapter or plane selection.
 */
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using DG.Tweening;
using GMGSDK;
using System;

public class PanelSelectTank : PanelBase
{
	/// <summary>
	/// The key given to UiMgr.GetPanel is "PanelSelectRole", not the class name.
	/// </summary>
	public const string panelName = "PanelSelectRole";
    public static PanelSelectTank self;

    public GameObject btnBack;
    public GameObject btnStart;
    public GameObject btnLeft;
    public GameObject btnRight;
    public GameObject btnFindTreasure;
    public GameObject btnVip;
    public GameObject btnUnLock;
    public GameObject btnExchange;
    public GameObject btnUpgrade;
    public GameObject btnMaxLevel;
    public GameObject btnRabbit;

    public GameObject teachRabbitObj;
    public GameObject rabbitTip;
    public GameObject btnVideo;//看视频按钮

    public SortCompent sortCompent;  //属性显示组件
    public RoleBtnContrl roleBtnContrl;

    public SelectPoint selectPoints;

    //是否回到汽车或者飞机
    [System.NonSerialized]
    public bool showSelectChapter;

    int pushRoleI;
    /// <summary>
    /// Delay handed to the button controller on open; OpenPanel overwrites it on each call, with a
    /// default of 0.
    /// </summary>
    float waitTimeShowBtn;
    /// <summary>
    /// Captured once in Awake so OnEnable always scales from the original size instead of shrinking
    /// it again each time.
    /// </summary>
    Vector3 initStartScale;

    public SlideEventTrigger slideEventTrigger;

    /// <summary>
    /// GetPushRole's result is one higher than the index, and -1 means none. With pushI 3 and index
    /// 2 unowned, index 2 becomes selected and is saved. Otherwise, if beChangeRole1 is set, the
    /// best role is selected and the flag is cleared.
    /// </summary>
    public static void SetPushRole()
    {
        int pushI = Constant.self.GetPushRole(RoleType.T_Sheep, GameDataSave.GetPassChapterI() + 2);
        if (pushI !=-1 && !GameDataSave.BeHas(RoleType.T_Sheep, pushI-1))
        {
            Data.self.curPlayerI = pushI - 1;
            Data.self.SetSaveData();
        }else if (Data.self.beChangeRole1)
        {
            int roleITemp = Data.self.GetBestRole(RoleType.T_Sheep);
            Data.self.curPlayerI = roleITemp;
            Data.self.beChangeRole1 = false;
            Data.self.SetSaveData();
        }
    }

    /// <summary>
    /// 是否显示该面板
    /// </summary>
    /// <returns></returns>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// waitTimeShowBtn must be stored before openPanel, because openPanel passes it straight into
    /// showDetials.
    /// </summary>
    public static void OpenPanel(bool showSelectChapter = false, bool showproperty = false, bool bebackplane = false, float waitTimeShowBtn=0)
	{
		if (self==null)
		{
			var panel = UiMgr.self.GetPanel(panelName);
			if (panel)
			{
				self = panel.GetComponent<PanelSelectTank>();
			}
        }

        self.waitTimeShowBtn = waitTimeShowBtn;
        self.openPanel(showSelectChapter, showproperty, bebackplane);
	}

    void Awake()
    {
        AddEventListener(btnBack, btnStart, btnLeft, btnRight, btnFindTreasure, btnVip, btnUnLock, btnExchange, btnUpgrade, btnMaxLevel, btnRabbit, btnVideo);
        slideEventTrigger.setMoveAction(BtnLeft, BtnRight, BtnClickRole);
        initStartScale = btnStart.transform.localScale;
        // Loaded from the "ShowTeachRabbit" player value, where 0 means the intro has not played
        // yet.
        beShowTeachRabbit = LPlayerUtils.GetInt("ShowTeachRabbit", 0) == 0 ? false : true;
    }

    /// <summary>
    /// Runs on every activation. A Tool.GetScreen value below 1.68 shrinks the start button to 80%
    /// of its original scale.
    /// </summary>
    void OnEnable()
    {
        float height = Tool.GetScreen();
        if (height < 1.68)
        {
            btnStart.transform.localScale = initStartScale * 0.8f;
        }
        else
        {
            btnStart.transform.localScale = initStartScale;
        }

        if (btnFindTreasure && InitSet.self.BeDisappearLottery)
        {
            btnFindTreasure.SetActive(false);
        } else if (btnFindTreasure)
        {
            btnFindTreasure.SetActive(true);
        }

        // The video button follows ad availability each time the panel is enabled.
        btnVideo.SetActive(ADManager.instance.GetADType(PushType.n_VideoEnterPackage));
        ADManager.instance.OpenScreenAdvertisement(3);
    }


    public void openPanel(bool showSelectChapter, bool showproperty, bool bebackplane)
    {
        gameObject.SetActive(true);
        this.showSelectChapter = showSelectChapter;
        showDetials(false, waitTimeShowBtn);
        canClick = true;

        // While GetPassChapterI returns -1, the teaching hint points at the start button.
        if (GameDataSave.GetPassChapterI() + 1 == 0)
        {
            PanelTeach.GetPanel().SetFreeTeach(btnStart.transform, Vector3.zero, true);
        }

        // When the companion intro starts, the gift box is skipped for this open.
        if (!ShowRabbitAppear())
        {
            ShowPushGift();
        }
    }

    

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新角色属性详情
    /// </summary>
    public void showDetials(bool change, float waitShowBtnTime = 0)
    {
        sortCompent.showSort(RoleType.T_Sheep, Data.self.curPlayerI);
        roleBtnContrl.ShowBtn(RoleType.T_Sheep, Data.self.curPlayerI, false, waitShowBtnTime);

        // The page indicator is given the current index and the total Data.MaxPlayer.
        selectPoints.init(Data.self.curPlayerI, Data.MaxPlayer);

        // Once GetPassChapterI is 0 or higher, the hint either points at the unlock button or is
        // cleared.
        if (GameDataSave.GetPassChapterI() + 1 > 0)
        {
            if (pushRoleI == Data.self.curPlayerI)
            {
                PanelTeach.GetPanel().SetFreeTeach(roleBtnContrl.btnUnLock.transform, Vector3.zero, true);
            }
            else
            {
                PanelTeach.GetPanel().SetFreeTeach(null);
            }
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        // canClick is false while the companion intro runs, which blocks every button.
        if (!canClick) return;


        // Start, back, left and right return early because they play their own sounds; the other
        // buttons share the click sound below.
        if (go == btnStart)
        {
            BtnStart();
            return;
        }

        if (go == btnBack)
        {
            BtnBack();
            return;
        }

        if (go == btnLeft)
        {
            BtnLeft();
            return;
        }

        if (go == btnRight)
        {
            BtnRight();
            return;
        }

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);

        if (go == btnFindTreasure)
        {
            BtnFindTreasure();
        }
        else if (go == btnUnLock)
        {
            roleBtnContrl.BtnUnLock();
        }
        else if (go == btnExchange)
        {
            roleBtnContrl.BtnExchange();
        }
        else if (go == btnUpgrade)
        {
            roleBtnContrl.BtnLoadProperty();
        }
        else if (go == btnVip)
        {
            BtnVip();
        }
        else if (go == btnMaxLevel)
        {
            roleBtnContrl.BtnMaxLv();
        }
        else if (go == btnRabbit)
        {
            BtnRabbit();
        }
        else if (go == btnVideo)
        {
            ADManager.instance.SetControlWatchVideo(WatchVideoType.免费获得10钻石, ADSite.角色选择, true, null);
        }
    }

    public override void BtnBack()
    {
        // The carport can refuse the back action, for example while its own state does not allow
        // it.
        if (!PanelCarport.self.isCanClickDriverBackBtn)
        {
            return;
        }

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (showSelectChapter)
        {
            AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "关卡界面");
        }
        else
        {
            AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "开始界面");
        }
        exitPanel();
        if (showSelectChapter)
        {
            // When going back to chapter selection, an unowned selection is replaced with the
            // index from GetRoleILock.
            if (!GameDataSave.BeHas(RoleType.T_Sheep, Data.self.curPlayerI))
            {
                Data.self.curPlayerI = Data.self.GetRoleILock(RoleType.T_Sheep);
            }

            PanelSelectChapter.OpenPanel();
        }
        else
        {
            PanelMainMenu.OpenPanel();
        }

        PanelCarport.self.gameObject.SetActive(false);
    }

    public void BtnStart()
    {
        if (!PanelCarport.self.isCanClickDriverStartBtn)
        {
            return;
        }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
        PanelTeach.GetPanel().SetFreeTeach(null, Vector3.zero, false);

        // Unowned driver. Without bePopRole, a tip is shown and the selection reverts to
        // GetRoleILock, animated from the previous index.
        if (!GameDataSave.BeHas(RoleType.T_Sheep, Data.self.curPlayerI))
        {
            if (!AldeniaManager.GetInstance.bePopRole)
            {
                int lastI = Data.self.curPlayerI;
                UiMgr.self.panelShowTips.ShowWordTips(LItemManager.Instance.GetItem(ItemID.GetRoleItemID(RoleType.T_Sheep, Data.self.curPlayerI)).name + "尚未购买");
                Data.self.curPlayerI = Data.self.GetRoleILock(RoleType.T_Sheep);
                changeRoleShow(false, lastI);
            }
            else
            {
                AldeniaManager.GetInstance.SendPageLog(false, "开始", "单角色购买界面");
                var curI = Data.self.curPlayerI;
                RoleCost roleCost = RoleDataConfig.self.GetUnLockCost(RoleType.T_Sheep, curI);
                // Drivers priced in RMB go to PanelPushBuyRole for special users and to
                // PanelBuyRoleTips for everyone else.
                if (roleCost.buyRoleCost.costItemEnum == ItemEnum.RMB)
                {
                    if (Data.self.CheckSpecialUser())
                    {
                        PanelPushBuyRole.OpenPanel(curI, false);
                    }
                    else
                    {
                        PanelBuyRoleTips.OpenPanel(RoleType.T_Sheep, curI);
                    }
                }
                else
                {
                    // For other currencies, enough funds lead straight to the confirm panel. When
                    // funds are short, special users get a gift panel (pay id 117 for Diamond, 115
                    // otherwise) whose callback spends the cost and buys the driver only if the
                    // spend succeeds.
                    if (Payment.GetInstance.GetIsEnough((int)roleCost.buyRoleCost.costItemEnum, roleCost.buyRoleCost.costNum))
                    {
                        PanelBuyRoleTips.OpenPanel(RoleType.T_Sheep, curI);
                    }
                    else
                    {
                        int payId = roleCost.buyRoleCost.costItemEnum == ItemEnum.Diamond ? 117 : 115;
                        int roleItemID = ItemID.GetRoleItemID(RoleType.T_Sheep, curI);

                        if (Data.self.CheckSpecialUser())
                        {
                            PanelGiftNoNormal.OpenPanel(payId, RoleType.T_Sheep, 0, () =>
                            {
                                if (LItemManager.Instance.UseItem((int)roleCost.buyRoleCost.costItemEnum, roleCost.buyRoleCost.costNum, LogData.Get(LPayReason.RoleBuy, roleItemID, 1)))
                                {
                                    GameDataSave.BuyRole(RoleType.T_Sheep, curI);
                                }
                            });
                        }
                        else
                        {
                            PanelBuyRoleTips.OpenPanel(RoleType.T_Sheep, curI);
                        }
                    }
                }
            }
        }
        else
        {
            // Owned driver. The chapter path closes the carport. The vehicle path hides the
            // current vehicle, applies the pushed car, moves the driver to the vehicle and opens
            // plane selection with a 1.5 button delay.
            if (showSelectChapter)
            {
                AldeniaManager.GetInstance.SendPageLog(false, "开始", "关卡界面");
            }
            else
            {
                AldeniaManager.GetInstance.SendPageLog(false, "开始", "载具选择界面");
            }

            exitPanel();
            if (showSelectChapter)
            {
                PanelSelectChapter.OpenPanel();
                PanelCarport.self.gameObject.SetActive(false);
            }
            else
            {
                PanelCarport.self.vehicleList[Data.self.curCarI].gameObject.SetActive(false);
                PanelSelectPlane.SetPushCar();
                PanelCarport.self.gameObject.SetActive(true);
                PanelCarport.self.SetShowDriverToVehicle();
                PanelSelectPlane.OpenPanel(false, false, true, 1.5f);
            }
        }
    }

    public void BtnLeft()
    {
        // Ignored while the carport is still animating a driver change, so changes cannot overlap.
        if (PanelCarport.self.beChangeAni)
        {
            return;
        }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        var lastI = Data.self.curPlayerI;
        // Wraps from 0 to Data.MaxPlayer - 1; with 5 drivers, 0 becomes 4. false tells the carport
        // the change goes left.
        Data.self.curPlayerI--;
        if (Data.self.curPlayerI < 0)
        {
            Data.self.curPlayerI = Data.MaxPlayer - 1;
        }
        changeRoleShow(false, lastI);
    }

    public void BtnRight()
    {
        if (PanelCarport.self.beChangeAni)
        {
            return;
        }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        var lastI = Data.self.curPlayerI;
        Data.self.curPlayerI++;
        if (Data.self.curPlayerI >= Data.MaxPlayer)
        {
            Data.self.curPlayerI = 0;
        }
        changeRoleShow(true, lastI);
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

    //点击角色
    public void BtnClickRole()
    {
        if (PanelCarport.self.beChangeAni)
        {
            return;
        }
        PanelCarport.self.SetShowSpeicalAnima(true);
    }

    /// <summary>
    /// Closes this panel and the carport before opening the companion screen, and passes on the
    /// current driver index and showSelectChapter.
    /// </summary>
    public void BtnRabbit()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "伙伴", "伙伴界面");
        PanelCarport.self.gameObject.SetActive(false);
        exitPanel();
        PanelTeach.self.SetFreeTeach(btnRabbit.transform, Vector3.zero, false);
        PanelSelectMember.OpenPanel(true, showSelectChapter, Data.self.curPlayerI);
    }

    /// <summary>
    /// The selection is saved before the redraw. laseIndex lets the carport animate from the old
    /// driver to the new one.
    /// </summary>
    private void changeRoleShow(bool right, int laseIndex)
    {
        Data.self.SetSaveData();
        showDetials(false, 0);
        PanelCarport.self.SetChangeDriver(right, laseIndex);
    }

    void ShowPushGift()
    {
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.角色界面);

    }

    

    /// <summary>
    /// beShowTeachRabbit is saved under "ShowTeachRabbit", so the intro plays at most once across
    /// sessions. The parent and position fields hold the rabbit button's place until the intro
    /// ends.
    /// </summary>
    bool beShowTeachRabbit = false;
    Transform initRabbitParent;
    Vector3 initRabbitPos;
    /// <summary>
    /// 兔子出现
    /// </summary>
    bool ShowRabbitAppear()
    {
        // The companion tip shows only while GetPassChapterI is below 0.
        rabbitTip.SetActive(GameDataSave.GetPassChapterI() < 0 ? true : false);

        // The intro runs when GetPassChapterI is exactly 0 and it has not played yet. It locks
        // clicks, saves the flag and remembers the button's original parent and world position. It
        // then moves the button under the teaching object, 100 units above its centre.
        if (GameDataSave.GetPassChapterI() == 0 && !beShowTeachRabbit)
        {
            canClick = false;
            beShowTeachRabbit = true;
            LPlayerUtils.Save("ShowTeachRabbit", 1);
            teachRabbitObj.SetActive(true);
            initRabbitParent = btnRabbit.transform.parent;
            initRabbitPos = new Vector3(btnRabbit.transform.position.x, btnRabbit.transform.position.y, btnRabbit.transform.position.z);
            btnRabbit.transform.SetParent(teachRabbitObj.transform);
            btnRabbit.transform.localPosition = Vector3.zero + new Vector3(0, 100, 0);
            StartCoroutine(DealyShowBtnRabbit());
            return true;
        }

        return false;
    }

    /// <summary>
    /// After a 2-unit game delay, the button goes back to its old parent and tweens to its saved
    /// world position over 0.5. SetUpdate(true) makes the tween ignore Time.timeScale. Clicks are
    /// re-enabled only when the tween finishes.
    /// </summary>
    IEnumerator DealyShowBtnRabbit()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(2));
        btnRabbit.transform.SetParent(initRabbitParent);
        teachRabbitObj.SetActive(false);
        btnRabbit.transform.DOMove(initRabbitPos, 0.5f).OnComplete(() =>
        {
            canClick = true;
        }).SetUpdate(true); 
    }
}
