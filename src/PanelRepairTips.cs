/*
 * Shows a repair prompt for one saved role, chosen by role type and list index, and restores its
 * durability to maximum. OpenPanel finds the panel once through UiMgr, stores the type and index,
 * then activates the object, and OnEnable rebuilds the display. That rebuild also decides whether
 * to spend repair cards or pay with a configured item. BtnRepair reuses that choice, restores and
 * saves the hp, refreshes any open tank or plane panels and closes. When payment fails it opens a
 * gift or top-up panel instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelRepairTips : PanelBase
{
    public const string panelName = "PanelrepairTips";
    public static PanelRepairTips self = null;
    /// <summary>
    /// hp血条
    /// </summary>
    public Image hpFillImg;
    /// <summary>
    /// 当前耐久
    /// </summary>
    public Text nowHpTX;
    /// <summary>
    /// 满耐久
    /// </summary>
    public Text maxHpTX;
    /// <summary>
    /// 修复价格文字
    /// </summary>
    public Text costword;
    /// <summary>
    /// 拥有修复道具数量文字
    /// </summary>
    public Text propRepairNum;

    public Button btnBack;
    public Button btnRepair;
    public Button bgBtn; // 背景按钮，关闭面板用

    /// <summary>
    /// 当前类型
    /// </summary>
    private RoleType roleType;
    /// <summary>
    /// 下标
    /// </summary>
    private int roleI;
    /// <summary>
    /// 扣除资源类型和数量
    /// </summary>
    CostDatas costData;

    /// <summary>
    /// 使用修复卡数量
    /// </summary>
    private int useCardRepir = 0;

    /// <summary>
    /// Caches the component in self on first use, and every later call reuses it.
    /// </summary>
    public static void OpenPanel(RoleType roleType, int roleI)
    {
        if (self == null)
        {
            UnityEngine.Transform t = UiMgr.self.GetPanel(panelName);
            if (t)
            {
                self = t.GetComponent<PanelRepairTips>();
            }
        }
        // openPanel stores the role before activating the object, so the showDetials call from
        // OnEnable reads the new type and index.
        self.openPanel(roleType, roleI);
    }

    void Awake()
    {
        AddEventListener(btnBack.gameObject, btnRepair.gameObject, bgBtn.gameObject);
    }

    void OnEnable()
    {
        showDetials();
    }

    /// <summary>
    /// 显示详细信息
    /// </summary>
    private void showDetials()
    {
        // T_Sheep reads from the players list, and every other role type reads from the car list
        // at the same index.
        Data.SavePlayer myRole;
        switch (roleType)
        {
            case RoleType.T_Sheep:
                myRole = Data.self._savePlayers[roleI];
                break;
            default:
                myRole = Data.self._saveCar[roleI];
                break;
        }
        nowHpTX.text = myRole.Hp.ToString();
        maxHpTX.text = myRole.MaxHp.ToString();
        // Multiplying by 1f forces float division; for example Hp 300 of MaxHp 1000 gives 0.3.
        float prev = 1f * myRole.Hp / myRole.MaxHp;
        hpFillImg.fillAmount = prev;
        propRepairNum.text = "拥有" + LItemManager.Instance.GetItem((int)ItemEnum.RepairCard).Count;
        useCardRepir = 0;

        if (myRole.Hp == myRole.MaxHp)
        {
            costword.text = "当前耐久已满";
        }
        else
        {
            // The cost lookup receives the hp percentage truncated to an int, which is 30 in that
            // example.
            costData = RoleDataConfig.self.getRepairCost((int)(prev * 100), roleType);
            // One repair card covers up to 200 missing hp, rounded up: 700 missing gives 3 with a
            // remainder of 100, so count becomes 4.
            int count = (myRole.MaxHp - myRole.Hp) / 200;

            if ((myRole.MaxHp - myRole.Hp) % 200 > 0)
            {
                count++;
            }

            // Cards are used only when enough of them cover the whole gap. Otherwise useCardRepir
            // stays 0 and the prompt offers the configured cost item instead.
            if (LItemManager.Instance.GetItem((int)ItemEnum.RepairCard).Count >= count)
            {
                useCardRepir = count;
                costword.text = "是否消耗" + count + "张" + LItemManager.Instance.GetItem((int)ItemEnum.RepairCard).name + "修复？";
            }
            else
            {
                costword.text = LItemManager.Instance.GetItem((int)ItemEnum.RepairCard).name + "不足\n"
                                        + "是否花费" + costData.costNum + LItemManager.Instance.GetItem((int)costData.costItemEnum).name + "修复？";
            }
        }
    }

    /// <summary>
    /// 打开面板显示维修详情
    /// </summary>
    /// <param name="roleI">角色在列表中的下标</param>
    public void openPanel(RoleType type, int roleI)
    {
        this.roleType = type;
        this.roleI = roleI;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭维修面板
    /// </summary>
    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    protected override void OnButtonClick(GameObject go)
    {
        // A background tap closes the panel only when durability is already full and does nothing
        // otherwise. In both cases no click sound plays.
        if (go == bgBtn.gameObject)
        {
            Data.SavePlayer myRole;
            switch (roleType)
            {
                case RoleType.T_Sheep:
                    myRole = Data.self._savePlayers[roleI];
                    break;
                default:
                    myRole = Data.self._saveCar[roleI];
                    break;
            }
            if (myRole.Hp == myRole.MaxHp)
            {
                BtnBack();
            }
            return;
        }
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

    public override void BtnBack()
    {
        exitPanel();
    }

    /// <summary>
    /// 控制扣除的资源并修复耐久值
    /// </summary>
    public void BtnRepair()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "修复按钮", "修复");
        Data.SavePlayer myRole;
        switch (roleType)
        {
            case RoleType.T_Sheep:
                myRole = Data.self._savePlayers[roleI];
                break;
            default:
                myRole = Data.self._saveCar[roleI];
                break;
        }
        // Returns before any payment on a full role, for which showDetials did not refresh
        // costData.
        if (myRole.Hp == myRole.MaxHp)
        {
            UiMgr.self.panelShowTips.ShowWordTips("耐久已满，无需修复！");
            return;
        }

        // The condition short-circuits. When cards were chosen, the cost item is never charged and
        // the cards are spent inside the block. Otherwise the cost item is charged here, and the
        // block runs only if that succeeds.
        if (useCardRepir > 0 || LItemManager.Instance.UseItem((int)costData.costItemEnum, costData.costNum, LogData.Get(LPayReason.Use, 101, (int)ItemEnum.Hp, -1)))
        {
            if (useCardRepir > 0)
            {
                LItemManager.Instance.UseItem((int)ItemEnum.RepairCard, useCardRepir, LogData.Get(LPayReason.Use, 101, (int)ItemEnum.Hp, -1));
            }

            if (roleType == RoleType.T_Sheep)
            {
                // Hp is set to MaxHp whichever payment path ran.
                Data.self._savePlayers[roleI].Hp = Data.self._savePlayers[roleI].MaxHp;
            }
            else
            {
                Data.self._saveCar[roleI].Hp = Data.self._saveCar[roleI].MaxHp;
            }

            // Refreshing resets useCardRepir to 0 and redraws the full-durability state before the
            // panel closes.
            showDetials();

            if (PanelSelectTank.bePanelActive())
                PanelSelectTank.self.showDetials(false);

            if (PanelTankUpdate.bePanelActive())
                PanelTankUpdate.self.showDetials(true);

            if (PanelSelectPlane.bePanelActive())
                PanelSelectPlane.self.showDetials(false);

            if (PanelPlaneUpdate.bePanelActive())
                PanelPlaneUpdate.self.showDetials(true);

            // Persists the restored hp after the other panels have redrawn.
            GameDataSave.SaveRoleProperty();

            exitPanel();
        }
        else
        {
            if (Data.self.CheckSpecialUser())
            {
                PanelGiftNoNormal.OpenPanel(115, RoleType.T_Sheep);
            }
            else
            {
                // The shortfall is costData.costNum minus the coins owned; for example a cost of
                // 500 with 120 coins gives 380, and GetPayChargeID picks the pay item from that.
                int curCount = costData.costNum - LItemManager.Instance.GetItem((int)ItemEnum.Coin).Count;
                ItemEnum payItemEnum = Data.self.GetPayChargeID((int)ItemEnum.Coin, curCount);
                PanelRMBTips.OpenPanel((int)payItemEnum, 101);
            }
        }
    }
}
