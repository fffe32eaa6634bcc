/*
 * Shows and drives the action buttons for one role, identified by roleType and roleI. showBtn, or
 * ShowBtn after a delay, hides every button; ShowBtnControl then rebuilds the set from saved data.
 * A role that is not owned gets an unlock button, plus a debris exchange option when debris can
 * unlock it. An owned role gets upgrade, one-tap max-level and repair buttons and an upgrade
 * indicator. The role and btnType stored by a show call are what showInitAni and the Btn handlers
 * act on, so a show call must come first. The handlers pass purchases on to Data.self,
 * LItemManager and other panels.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class RoleBtnContrl : MonoBehaviour
{
	public RectTransform thisTF;

	public ShowCostBtn btnUnLock;
	public ShowCostBtn btnUpdate;
    public ShowCostBtn btnMaxLevel;
	public ShowCostBtn btnExchange;

	public Transform btnRepair;

	public Transform unLockDebris;
	public Text unLockDebrisCost;
	public Image unLockDebrisImg;

	public Transform upLVDianTF;
    public Animator upLVAniBreath;
    public Transform upLVAniLight;

    /// <summary>
    /// Set by the most recent show call; every button handler acts on this role.
    /// </summary>
    private RoleType roleType;
    private int roleI;
    /// <summary>
    /// 0 when the role is not owned and the unlock button applies, 1 when it is owned; showInitAni
    /// reads it to choose its animation.
    /// </summary>
    private int btnType;

    /// <summary>
    /// When true, an owned role at max level shows no upgrade button; when false, the upgrade
    /// button stays even at max level.
    /// </summary>
    private bool beHideUpLvBtn;

    Vector3 initPos;
    void Awake()
    {
        // Stored once so showInitAni can put the button group back in its starting place after it
        // has been moved.
        initPos = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y, thisTF.anchoredPosition3D.z);
    }

    public void showInitAni()
    {
        thisTF.anchoredPosition3D = new Vector3(initPos.x, initPos.y, initPos.z);
        btnUnLock.gameObject.SetActive(false);
        btnUpdate.gameObject.SetActive(false);
        btnMaxLevel.gameObject.SetActive(false);
        StartCoroutine(showBtnAni(btnType == 0 ? true : false));
    }

    /// <summary>
    /// Entrance animation: only the unlock button for roles not owned. Otherwise the upgrade
    /// button, plus the max-level button, which appears 0.2 s later because it is held at zero
    /// scale with its Animator off until then.
    /// </summary>
    IEnumerator showBtnAni(bool buy)
    {
        if (buy)
        {
            btnUnLock.gameObject.SetActive(true);
            yield return null;
        }
        else if (GameDataSave.GetLevel(roleType, roleI) < RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI) || !beHideUpLvBtn)
        {
            btnUpdate.gameObject.SetActive(true);
            btnMaxLevel.gameObject.SetActive(true);
            btnMaxLevel.transform.localScale = Vector3.zero;
            btnMaxLevel.GetComponent<Animator>().enabled = false;
            yield return new WaitForSeconds(0.2f);
            btnMaxLevel.transform.localScale = Vector3.one;
            btnMaxLevel.GetComponent<Animator>().enabled = true;
        }
    }


    public void showBtn(RoleType _roleType, int _roleI, bool beHideUpLVBtn)
    {
        hideTransform();
        ShowBtnControl(_roleType, _roleI, beHideUpLVBtn);
    }

    void ShowBtnControl(RoleType _roleType,int _roleI, bool beHideUpLVBtn)
    {

        roleType = _roleType;
        roleI = _roleI;
        this.beHideUpLvBtn = beHideUpLVBtn;

        int roleID = ItemID.GetRoleItemID(roleType, roleI);
        int roleLv = GameDataSave.GetLevel(roleType, roleI);
        int roleMax = RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI);
        RoleCost roleCost = RoleDataConfig.self.GetUnLockCost(roleType, roleI);
        CostDatas roleUpLvCost = RoleDataConfig.self.GetUpLvCost(roleType, roleI);       

        //解锁角色
        if (!GameDataSave.BeHas(roleType, roleI))
        {
            btnType = 0;
            SetShowBuyBtn(roleID, roleType, roleI, roleCost);
        }
        else //升级角色
        {
            btnType = 1;           
            // Same rule as in showBtnAni: the upgrade button shows below max level, or at any
            // level when hiding is off.
            if (roleLv < roleMax || !beHideUpLvBtn)
            {
                SetShowUpLVBtn(roleID, roleLv, roleUpLvCost);
                // With no repair button assigned, the max-level button is offered here. The code
                // below may call ShowMaxLevel again, which only activates and relabels the button
                // once more.
                if (btnRepair == null)
                {
                    ShowMaxLevel(roleLv < roleMax);
                }               
            }            

            // Saved state used for the health check: taken from the player list for T_Sheep and
            // from the car list for every other type.
            Data.SavePlayer bean = roleType == RoleType.T_Sheep ? Data.self._savePlayers[roleI] : Data.self._saveCar[roleI];

            // A car below max level with full health gets the max-level button. A damaged or maxed
            // car gets the repair button instead, if one is assigned; for example, Hp 80 of MaxHp
            // 100 shows repair even below max level.
            if (roleType == RoleType.T_Car)//检查血量
            {
                if (roleLv < roleMax && bean.Hp >= bean.MaxHp)
                    ShowMaxLevel(roleLv < roleMax);
                else
                {
                    if (btnRepair)
                    {
                        btnRepair.gameObject.SetActive(true);
                    }
                }               
            }
            else
            {
                ShowMaxLevel(roleLv < roleMax);
            }


            // The upgrade indicator and its breathing and light effects run only while another
            // level is available.
            if (roleLv < roleMax)
            {
                if (upLVDianTF) upLVDianTF.gameObject.SetActive(true);
                if (upLVAniBreath) upLVAniBreath.enabled = true;
                if (upLVAniLight) upLVAniLight.gameObject.SetActive(true);
            }
            else
            {
                if (upLVDianTF) upLVDianTF.gameObject.SetActive(false);
                if (upLVAniBreath) upLVAniBreath.enabled = false;
                if (upLVAniLight) upLVAniLight.gameObject.SetActive(false);
            }
        }
    }

    private void SetShowBuyBtn(int roleID,RoleType _roleType, int _roleI, RoleCost roleCost)
    {
        if (btnUnLock)
        {
            btnUnLock.gameObject.SetActive(true);
            btnUnLock.SetShowCost(roleCost.buyRoleCost.costItemEnum, roleCost.buyRoleCost.costNum);
            btnUnLock.SetShowCostForItem(LItemManager.Instance.GetItem(roleID).name);
        }
        // Debris unlocking adds an owned/required counter (holding 3 of 10 debris shows 3/10) and
        // an exchange button priced in debris.
        if (roleCost.beUseDebris)
        {
            if (unLockDebris)
            {
                unLockDebris.gameObject.SetActive(true);
            }
            string debrisText = "(拥有" + LItemManager.Instance.GetItem((int)roleCost.debrisType).Count + "/" + roleCost.costDedirsNum + "        )";
            if (unLockDebrisCost)
            {
                unLockDebrisCost.text = debrisText;
            }
            if (unLockDebrisImg)
            {
                unLockDebrisImg.sprite = Constant.getItemImg((int)roleCost.debrisType);
            }

            if (btnExchange)
            {
                btnExchange.gameObject.SetActive(true);
                btnExchange.SetShowCost(roleCost.debrisType, roleCost.costDedirsNum);
                btnExchange.SetShowCostForItem(LItemManager.Instance.GetItem(roleID).name);
            }
        }
    }

    private void SetShowUpLVBtn(int roleID,int roleLv,CostDatas roleCostUpLv)
    {
        if (btnUpdate)
        {
            btnUpdate.gameObject.SetActive(true);
            // The label reads 升级 at every level except 10, where it reads 进阶.
            btnUpdate.SetShowCost(roleCostUpLv.costItemEnum, roleCostUpLv.costNum, roleLv != 10 ? "升级" : "进阶");
        }
        // Relies on the ordering of ItemEnum: any cost from DebrisCar1 to DebrisCar6, or from
        // DebrisPlane1 to DebrisPlane6, counts as debris. The owned/required counter is shown only
        // when beHideUpLvBtn is set.
        if ((roleCostUpLv.costItemEnum >= ItemEnum.DebrisCar1 && roleCostUpLv.costItemEnum <= ItemEnum.DebrisCar6)
            || (roleCostUpLv.costItemEnum >= ItemEnum.DebrisPlane1 && roleCostUpLv.costItemEnum <= ItemEnum.DebrisPlane6))
        {
            if (beHideUpLvBtn && unLockDebris)
            {
                unLockDebris.gameObject.SetActive(true);
                string debrisText = "(拥有" + LItemManager.Instance.GetItem((int)roleCostUpLv.costItemEnum).Count + "/" + roleCostUpLv.costNum + "        )";
                unLockDebrisCost.text = debrisText;
                unLockDebrisImg.sprite = Constant.getItemImg((int)roleCostUpLv.costItemEnum);
            }
        }
    }

    /// <summary>
    /// Bundles the arguments because a coroutine started by name takes a single parameter.
    /// </summary>
    public class BtnParams
    {
        public RoleType roleType;
        public int roleI;
        public bool beHideUpLvBtn;
        public float waitShowTime;
        public BtnParams(RoleType roleType, int roleI, bool beHideUpLvBtn, float waitShowTime)
        {
            this.roleType = roleType;
            this.roleI = roleI;           
            this.beHideUpLvBtn = beHideUpLvBtn;
			this.waitShowTime = waitShowTime;
        }
    }



    public void ShowBtn(RoleType _roleType, int _roleI,bool beHideUpLVBtn, float waitShowTime)
    {
        // Stopping by name cancels a pending delayed show, so rapid calls apply only the last
        // request. This works because the coroutine is also started by name.
        StopCoroutine("WaitTimeShowBtn");
        StartCoroutine("WaitTimeShowBtn", new BtnParams(_roleType, _roleI, beHideUpLVBtn, waitShowTime));
    }

    public IEnumerator WaitTimeShowBtn(BtnParams btnParams)
    {
        roleType = btnParams.roleType;
        roleI = btnParams.roleI;    
        beHideUpLvBtn = btnParams.beHideUpLvBtn;
        // The buttons disappear at once and come back after waitShowTime with the stored role.
        hideTransform();
        yield return new WaitForSeconds(btnParams.waitShowTime);
        ShowBtnControl(roleType, roleI, beHideUpLvBtn);
    }
    /// <summary>
    /// Resets every optional button and the debris counter. The show helpers only switch buttons
    /// on, so they depend on this reset having run first.
    /// </summary>
    void hideTransform()
    {
        if (btnUnLock != null)
            btnUnLock.gameObject.SetActive(false);

        if (btnUpdate != null)
            btnUpdate.gameObject.SetActive(false);

        if (btnMaxLevel != null)
            btnMaxLevel.gameObject.SetActive(false);

        if (btnRepair != null)
            btnRepair.gameObject.SetActive(false);

        if (btnExchange != null)
            btnExchange.gameObject.SetActive(false);

        if (unLockDebris)
            unLockDebris.gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves from a selection screen to its upgrade screen, carrying the chapter flag and telling
    /// PanelCarport which view to show. T_Sheep roles go from PanelSelectTank to PanelTankUpdate;
    /// every other type goes from PanelSelectPlane to PanelPlaneUpdate.
    /// </summary>
    public void BtnLoadProperty()
    {
        if (roleType == RoleType.T_Sheep)
        {
            PanelSelectTank.self.exitPanel();
            PanelTankUpdate.OpenPanel(PanelSelectTank.self.showSelectChapter);
            PanelCarport.self.SetShowUpdate(true, true);
        }
        else
        {
            PanelSelectPlane.self.exitPanel();
            PanelPlaneUpdate.OpenPanel(PanelSelectPlane.self.showSelectChapter);
            PanelCarport.self.SetShowUpdate(false, true);
        }
    }

    /// <summary>
    /// Only ever activates the button; a false argument leaves it as hideTransform left it. The
    /// label shows the RMB price of pay config 113 truncated to a whole number, so a price of 6.0
    /// gives 6元一键满级.
    /// </summary>
    private void ShowMaxLevel(bool maxLv)
    {
        if (btnMaxLevel != null)
        {
            if (maxLv)
            {
                btnMaxLevel.gameObject.SetActive(true);

                LPayItem _payItem = PaymentConfig.GetPayConfigItem(113, 1);
                btnMaxLevel.SetShowCostBtnTX(((int)_payItem.priceInRMB).ToString() + "元一键满级");
            }
        }
    }
    
    

    public void BtnUnLock()
    {
        RoleCost _roleCost = RoleDataConfig.self.GetUnLockCost(roleType, roleI);
        // When the unlock cost is RMB and CheckSpecialUser is true, the role goes to a dedicated
        // purchase panel. Every other case goes through Data.self.unLockGameRoleBuy with empty
        // callbacks.
        if (_roleCost.buyRoleCost.costItemEnum == ItemEnum.RMB && Data.self.CheckSpecialUser())
        {
            if (roleType == RoleType.T_Sheep)
            {
                PanelPushBuyRole.OpenPanel(roleI, false, null);
            }
            else if (roleType == RoleType.T_Car)
            {
                PanelPushBuyCar.OpenPanel(roleI, false, null, null);
            }
        }
        else
        {
            Data.self.unLockGameRoleBuy(roleType, roleI, () =>
            {
            }, () =>
            {
            });
        }
    }
    public void BtnUpdateLV()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "升级按钮", "升级");
        Data.self.upLVGameRoleBuy(roleType, roleI, false, () =>
        {
        }, () =>
        {
        });
    }
    public void BtnMaxLv()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "一键满级按钮", "一键满级");
        // Same split as BtnUnLock: special users get the gift panel for pay config 113, and
        // everyone else gets the direct max-level purchase.
        if (Data.self.CheckSpecialUser())
        {
            PanelGiftNoNormal.OpenPanel(113, roleType, roleI, () => { });
        }
        else
        {
            Data.self.maxLVGameRoleBuy(roleType, roleI, () =>
            {
            }, () =>
            {
            });
        }
    }

    public void BtnRepair()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "修复", "角色主动修复界面");
        PanelRepairTips.OpenPanel(roleType, roleI);
    }

    public void BtnExchange()
    {
        RoleCost _roleCost = RoleDataConfig.self.GetUnLockCost(roleType, roleI);
        // Exchange applies only to debris unlocks, and a successful spend unlocks the role at
        // once. Otherwise PanelDadgeTips opens with a callback that retries the spend, then
        // refreshes the UI through Data.self.ShowUpdateUI whether or not the retry succeeds.
        if (_roleCost.beUseDebris)
        {
            if (LItemManager.Instance.UseItem((int)_roleCost.debrisType, _roleCost.costDedirsNum, LogData.Get((LPayReason)1, ItemID.GetRoleItemID(roleType, roleI), 1, -1)))
            {
                GameDataSave.BuyRole(roleType, roleI);
            }
            else
            {
                PanelDadgeTips.OpenPanel((int)_roleCost.debrisType, _roleCost.costDedirsNum, () =>
                {
                    if (LItemManager.Instance.UseItem((int)_roleCost.debrisType, _roleCost.costDedirsNum, LogData.Get((LPayReason)1, ItemID.GetRoleItemID(roleType, roleI), 1, -1)))
                    {
                        GameDataSave.BuyRole(roleType, roleI);
                    }
                    Data.self.ShowUpdateUI();
                });
            }
        }
    }
}
