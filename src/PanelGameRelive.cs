/*
 * Offered when the current character or car dies: it pauses game time while shown, displays the
 * dead role and offers an item-paid repair or revive, a free one during the Teach_Dead_UP
 * tutorial, a once-per-level video revive, an upgrade shortcut, or giving up. openPanel records
 * which role died and its index, showDetials picks the cost and buttons from that, and RoleRelive
 * restores HP, saves, then either closes or redraws for another dead role.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameRelive : PanelBase {

    public const string panelName = "PanelGameRelive";

    public static PanelGameRelive
     self;

    public GameObject reliveTX;
    public Text reliveWordTX;
    public RoleUIShow roleUiShow;
    public Button btnBack, btnRepair, btnUpLv, btnRepairAll;
    public GameObject btnVideo;
    public GameObject repairObj;
    public Text RepairTF, freeRepairTF;

    private RoleType roleType;
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            if (panel)
            {
                self = panel.GetComponent<PanelGameRelive>();
            }
        }
        self.openPanel();
    }

    void Awake()
    {
        // These five buttons are the ones OnButtonClick compares against to dispatch clicks.
        AddEventListener(btnBack.gameObject, btnRepair.gameObject, btnUpLv.gameObject, btnRepairAll.gameObject, btnVideo);
    }

    void OnEnable()
    {
        // Game time stays paused for as long as the panel is enabled and resumes on disable,
        // whichever path closes it.
        TimeScale.SetPause(true);
    }

    void OnDisable()
    {
        TimeScale.SetPause(false);
    }

    public void openPanel()
    {
        if (Data.self.CurPlayer && Data.self.CurPlayer.isDead)
        {
            // beSheepDead is recomputed on every call, but roleType and roleI are captured only
            // when the panel is not already open, so a repeat call while visible keeps the role
            // first shown; roleI is curPlayerI for a sheep and curCarI otherwise.
            beSheepDead = Data.self.CurPlayer.curType == RoleType.T_Sheep;
            if (!bePanelActive())
            {
                
                roleType = Data.self.CurPlayer.curType;
                roleI = roleType==RoleType.T_Sheep ? Data.self.curPlayerI:Data.self.curCarI;
            }
        }
        if (!bePanelActive())
        {
            gameObject.SetActive(true);
            GamePanel.self.SetJoySticMove();
        }
        // Reset on each open; only the tutorial branch below can make the next repair free.
        beFreeRepair = false;

        // While Teach_Dead_UP is unfinished and its tutorial actually opens, the repair becomes
        // free; if the role is also at its configured max level, the Teach_Relive_Free tutorial is
        // opened on the repair button.
        if(!TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Dead_UP))
        {
            if(PanelTeach.OpenPanel(TeachEnum.Teach_Dead_UP, btnUpLv.transform, Data.self.selectChapterI))
            {
                beFreeRepair = true;
                if(GameDataSave.GetLevel(roleType,roleI) >= RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI))
                {
                    
                    PanelTeach.OpenPanel(TeachEnum.Teach_Relive_Free, btnRepair.transform, Data.self.selectChapterI);
                }
            }     
        }

        SoundEffectMgr.self.SetLoopAudioStop();
        // Runs after beFreeRepair is decided, so the free or paid label matches it.
        showDetials();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
        beSheepDead = false;
        beCarDead = false;
    }

    void showDetials()
    {
        
        reliveTX.SetActive(!GetOffCar.beGetOffCar && roleType!= RoleType.T_Car);
        roleUiShow.ShowRole(roleType, roleI, roleType == RoleType.T_Sheep ? Data.self.curPlayerI : -1);
        reliveWordTX.text = GetOffCar.beGetOffCar ? "继续战斗！":"我要变强！";
        // Car or dismounted cases use the second-to-last repairCost entry and a sheep on foot uses
        // the last; with four entries that is index 2 versus index 3.
        if(roleType== RoleType.T_Car || GetOffCar.beGetOffCar)
        {
            costItemEnum = RoleDataConfig.self.repairCost[RoleDataConfig.self.repairCost.Length - 2].itemEnum;
            costNum = RoleDataConfig.self.repairCost[RoleDataConfig.self.repairCost.Length - 2].costNum;
        }
        else
        {
            costItemEnum = RoleDataConfig.self.repairCost[RoleDataConfig.self.repairCost.Length - 1].itemEnum;
            costNum = RoleDataConfig.self.repairCost[RoleDataConfig.self.repairCost.Length - 1].costNum;
        }
        // Repair and upgrade show only for a car or when dismounted, and repair-all only for a
        // sheep on foot, so the two sets never appear together.
        btnRepair.gameObject.SetActive(GetOffCar.beGetOffCar || roleType == RoleType.T_Car);
        btnUpLv.gameObject.SetActive(GetOffCar.beGetOffCar || roleType == RoleType.T_Car);
        btnRepairAll.gameObject.SetActive(!GetOffCar.beGetOffCar && roleType != RoleType.T_Car);

        freeRepairTF.gameObject.SetActive(beFreeRepair);
        repairObj.gameObject.SetActive(!beFreeRepair);

        // The video button additionally requires ADManager to report the revive ad as available.
        btnVideo.SetActive(!GetOffCar.beGetOffCar && roleType!= RoleType.T_Car&&ADManager.instance.GetADType(PushType.复活));

        if (roleType == RoleType.T_Sheep)
        {
            RepairTF.text ="复活";
            freeRepairTF.text = "免费复活";
            
        }
        else
        {
            RepairTF.text = "修复";
            freeRepairTF.text = "免费修复";
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnRepair.gameObject || go == btnRepairAll.gameObject)
        {
            BtnRelive();
        }
        else if (go == btnUpLv.gameObject)
        {
            BtnUpdate();
        }
        else if (go == btnVideo)
        {
            // Video revive is limited to one per level: gameReliveTimeInLevel is checked for zero
            // and only incremented inside the success callback, after the revive.
            if (ADManager.instance.gameReliveTimeInLevel == 0)
            {
                ADManager.instance.SetControlWatchVideo(WatchVideoType.免费复活, ADSite.复活, false, () =>
                {
                    RoleRelive();
                    ADManager.instance.gameReliveTimeInLevel += 1;
                    UiMgr.self.panelShowTips.ShowWordTips("由于您观看了视频，免费一键复活！");
                });
            }
            else
            {
                UiMgr.self.panelShowTips.ShowWordTips("本关次数已达上限，无法观看！");
            }
        }
    }

    bool beSheepDead, beCarDead, beFreeRepair;


    int roleI;
    public override void BtnBack()
    {
        // Giving up hides the panel first; a car death is then handled through CarDead, any other
        // role opens the fail panel.
        exitPanel();
        if(roleType == RoleType.T_Car)
        {
            Data.self.CurPlayer.CarDead();
        }
        else
        {
            PanelGameFail.OpenPanel();
        }
        
    }

    public void BtnRelive()
    {
        // Event id 107 for a car and 100 otherwise; it tags both the item-use log and the purchase
        // tips.
        int eventI = roleType == RoleType.T_Car ? 107 : 100;
        AldeniaManager.GetInstance.SendPageLog(false, "修复按钮", "修复");
        // A free repair short-circuits UseItem, so nothing is consumed; otherwise items are spent
        // before reviving.
        if (beFreeRepair || LItemManager.Instance.UseItem((int)costItemEnum, costNum, LogData.Get(LPayReason.COPY, eventI, 1, -1)))
        {
            if(PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_Relive_Free)
            {
                PanelTeach.self.SetEndTeach(TeachEnum.Teach_Relive_Free);
            }

            RoleRelive();
        }
        else
        {
            // needNum is the shortfall, e.g. costNum 5 with 2 owned gives 3, which selects the
            // charge id to offer.
            int needNum = costNum - LItemManager.Instance.GetItem((int)costItemEnum).Count;
            ItemEnum payChargeId = Data.self.GetPayChargeID((int)costItemEnum, needNum);
            // Both branches only open a purchase panel; no revive happens here.
            if (Data.self.CheckSpecialUser())
            {
                PanelGiftNoNormal.OpenPanel(payChargeId, RoleType.T_Sheep, 0, () =>
                {

                });
            }
            else
            {
                PanelRMBTips.OpenPanel(payChargeId, eventI, null);
            }
        }
    }

    void RoleRelive()
    {
        if (roleType == RoleType.T_Sheep)
        {
            // Reviving the sheep also refills the current car's HP; a car revive restores only
            // that car.
            Data.self._savePlayers[roleI].Hp = Data.self._savePlayers[roleI].MaxHp;
            Data.self._saveCar[Data.self.curCarI].Hp = Data.self._saveCar[Data.self.curCarI].MaxHp;
            Data.self.CurPlayer.SetRevive();
            beSheepDead = false;
        }
        else if (roleType == RoleType.T_Car)
        {
            Data.self._saveCar[roleI].Hp = Data.self._saveCar[roleI].MaxHp;
            Data.self.CurPlayer.SetRevive();
            beCarDead = false;
        }

        GamePanel.self.GetSkillCD();
        GameDataSave.SaveRoleProperty();
        // If a death flag is still set, the panel switches to that role and redraws instead of
        // closing.
        if (beSheepDead || beCarDead)
        {
            if (beSheepDead)
            {
                roleType = RoleType.T_Sheep;
                roleI = Data.self.curPlayerI;
            }
            else if (beCarDead)
            {
                roleType = RoleType.T_Car;
                roleI = Data.self.curCarI;
            }
            showDetials();
        }
        else
        {
            exitPanel();
        }
    }

    public void BtnUpdate()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "升级按钮", "升级");
        // During the Teach_Dead_UP tutorial, the tutorial is ended, the upgrade panel opens with
        // true as its extra argument, and Teach_FreeUp is chained onto that panel's upgrade
        // button.
        if(PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_Dead_UP)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_Dead_UP);

            PanelUpdate.OpenPanel(roleType, roleI, true);

            PanelTeach.OpenPanel(TeachEnum.Teach_FreeUp,PanelUpdate.self.btnUpLv.transform, Data.self.selectChapterI);
        }
        else
        {
            PanelUpdate.OpenPanel(roleType, roleI);
        }
    }

    /// <summary>
    /// Written by showDetials and read by BtnRelive, so showDetials must run before a repair is
    /// attempted.
    /// </summary>
    private ItemEnum costItemEnum;
    private int costNum;
}
