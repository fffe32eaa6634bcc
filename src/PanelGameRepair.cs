/*
 * Asks whether to restore a broken sheep or car to full HP for the item cost from
 * RoleDataConfig.getRepairCost(0, roleType). OpenPanel stores the role and index, and showDetials
 * builds the prompt from item names and that cost. After a repair or a back press the panel hides
 * and, if a level goal panel is open, calls its BtnStart with whether the role was a sheep. If
 * paying fails, a purchase panel opens instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameRepair : PanelBase
{
    public const string panelName = "PanelGameRepair";

    public static PanelGameRepair self;

    public Text repairWord;

    public Button btnBack, btnRepair;


    private CostDatas repairdata;

    private RoleType roleType;
    private int roleI;
    public static void OpenPanel(RoleType roleType,int roleI)
    {
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            if (panel)
            {
                self = panel.GetComponent<PanelGameRepair>();
            }
        }
        // self is cleared only in OnDestroy, so it persists while the panel is merely hidden.
        self.openPanel(roleType, roleI);
    }

    void Awake()
    {
        AddEventListener(btnBack.gameObject, btnRepair.gameObject);
    }

    void OnDestroy()
    {
        self = null;
    }


    public void openPanel(RoleType roleType,int roleI)
    {
        this.roleType = roleType;
        this.roleI = roleI;
        gameObject.SetActive(true);
        showDetials();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnRepair.gameObject)
        {
            BtnRepair();
        }
    }

    public void BtnRepair()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "修复按钮", "修复");
        // A sheep indexes _savePlayers and anything else _saveCar; both arrays hold
        // Data.SavePlayer.
        Data.SavePlayer p = roleType == RoleType.T_Sheep ? Data.self._savePlayers[roleI] : Data.self._saveCar[roleI];
        // Full HP returns before any item is spent.
        if (p.Hp == p.MaxHp)
        {
            UiMgr.self.panelShowTips.ShowWordTips("耐久已满，无需修复！");
            return;
        }

        // HP is restored and saved only after UseItem reports the items were spent.
        if (LItemManager.Instance.UseItem((int)repairdata.costItemEnum, repairdata.costNum, LogData.Get(LPayReason.COPY, 101, 1, -1)))
        {
            if (roleType == RoleType.T_Sheep)
            {
                Data.self._savePlayers[roleI].Hp = Data.self._savePlayers[roleI].MaxHp;
            }
            else
            {
                Data.self._saveCar[roleI].Hp = Data.self._saveCar[roleI].MaxHp;
            }

            GameDataSave.SaveRoleProperty();
            // Hides before CheckRepairOther, so the goal panel's start runs with this panel
            // closed.
            exitPanel();
            CheckRepairOther();
        }
        else
        {
            if (Data.self.CheckSpecialUser())
            {
                PanelGiftNoNormal.OpenPanel(115, RoleType.T_Sheep, 0, null);
            }
            else
            {
                // needNum is the shortfall, e.g. cost 3 with 1 owned gives 2.
                int needNum = repairdata.costNum - LItemManager.Instance.GetItem((int)repairdata.costItemEnum).Count;
                ItemEnum payChargeId = Data.self.GetPayChargeID((int)repairdata.costItemEnum, needNum);
                PanelRMBTips.OpenPanel((int)payChargeId, 101, null);
            }
        }
    }

    public override void BtnBack()
    {
        exitPanel();
        CheckRepairOther();
    }

    void CheckRepairOther()
    {
        // The endless goal panel is checked first, so at most one of the two is started.
        if (PanelLevelGoalEndLess.bePanelActive())
        {
            PanelLevelGoalEndLess.self.BtnStart(false, roleType == RoleType.T_Sheep ? true : false);
        }
        else if (PanelLevelGoal.bePanelActive())
        {
            PanelLevelGoal.self.BtnStart(false, roleType == RoleType.T_Sheep ? true : false);
        }
    }

    void showDetials()
    {
        // The cost is looked up each time the panel opens and stored for BtnRepair.
        repairdata = RoleDataConfig.self.getRepairCost(0, roleType);
        string repairName = LItemManager.Instance.GetItem(ItemID.GetRoleItemID(roleType, roleI)).name;
        repairWord.text = repairName + "已经完全破损，\n是否花费" + repairdata.costNum + LItemManager.Instance.GetItem((int)repairdata.costItemEnum).name + "修复至满耐久？";


    }
}
