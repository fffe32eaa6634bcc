/*
 * A per-role push button bar: showDetials hides all four buttons and shows one chosen from the
 * role's saved state and config. An unowned role gets unlock with its price; an owned, upgradable
 * role gets one-click max level or upgrade; otherwise repair. The handlers act on the role passed
 * to the most recent showDetials, routing to Data purchase calls or to the update, repair tips and
 * gift panels. Every button reference is optional and null-checked.
 */
using UnityEngine;

/// <summary>
/// 界面push按钮控制：
/// 0.初始隐藏所有对应按钮；
/// 1.玩家还没有得到某具体游戏实例：
/// 2.隐藏其他按钮，显示“解锁”按钮；
/// 3.玩家已经获得，但实例等级未达最高级；
/// 4.隐藏其他按钮，显示“升级”按钮；
/// 5.玩家已经获得，实例等级已达最高级；
/// 6.隐藏其他按钮，只显示具有此实例的修理按钮；
/// </summary>
public class pushBtnContrl : MonoBehaviour
{
    public bool beInSettle = false;
    public ShowCostBtn unLockBtn;

    public ShowCostBtn upLVBtn;

    public ShowCostBtn repairBtn;
    public ShowCostBtn btnMaxLV;

    private RoleType roleType;
    /// <summary>
    /// Set by showDetials and read by every button handler.
    /// </summary>
    int roleI, showType;
    public void showDetials(RoleType _roleType, int _roleI)
    {
        hideBtn();
        roleType = _roleType;
        roleI = _roleI;
        // The unlock cost is read even for roles already owned, where it goes unused.
        CostDatas costCommonData = RoleDataConfig.self.GetUnLockCost(roleType, roleI).buyRoleCost;
        if (!GameDataSave.BeHas(roleType, roleI))
        {
            if (unLockBtn)
            {
                unLockBtn.gameObject.SetActive(true);

            }
            
            // RMB-priced roles show the payment config's price for the role's item ID; other
            // currencies show costNum from the role config.
            if (costCommonData.costItemEnum == ItemEnum.RMB)
            {
                LPayItem payITem = PaymentConfig.GetPayConfigItem(ItemID.GetRoleItemID(roleType, roleI), 1, DealPayReason.UNLOCK);

                if (unLockBtn)
                {
                    unLockBtn.SetShowCost(costCommonData.costItemEnum, (int)payITem.priceInRMB);
                }
            }
            else
            {
                if (unLockBtn)
                {
                    unLockBtn.SetShowCost(costCommonData.costItemEnum, costCommonData.costNum);
                }
            }
        }
        else if (GameDataSave.GetLevel(roleType, roleI) < RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI) || roleType == RoleType.T_Sheep)
        {
            // One-click max is offered only when AldeniaManager's bePopRole is true, beInSettle is
            // false and the level is below max; a sheep already at max level gets the upgrade
            // button instead.
            if (AldeniaManager.GetInstance.bePopRole && !beInSettle && GameDataSave.GetLevel(roleType, roleI) < RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI))
            {
                LPayItem payITem = PaymentConfig.GetPayConfigItem(113, 1, DealPayReason.UNLOCK);

                if (btnMaxLV)
                {
                    btnMaxLV.gameObject.SetActive(true);
                    // The price is cast to int before the fixed text is appended, so 6.5 would
                    // show as 6.
                    btnMaxLV.SetShowCostBtnTX((int)payITem.priceInRMB + "元一键满级");
                }
            }
            else
            {
                if (upLVBtn)
                {
                    upLVBtn.gameObject.SetActive(true);
                    upLVBtn.SetShowCost(RoleDataConfig.self.GetUpLvCost(roleType, roleI).costItemEnum, RoleDataConfig.self.GetUpLvCost(roleType, roleI).costNum);
                }
            }
        }
        else
        {
            if (repairBtn)
            {
                repairBtn.gameObject.SetActive(true);
            }
        }
    }

    void hideBtn()
    {
        if (unLockBtn)
        {
            unLockBtn.gameObject.SetActive(false);
        }
        
        if (upLVBtn)
        {
            upLVBtn.gameObject.SetActive(false);
        }
        
        if (repairBtn)
        {
            repairBtn.gameObject.SetActive(false);
        }

        if (btnMaxLV)
        {
            btnMaxLV.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 解锁
    /// </summary>
    public void BtnUnLock()
    {
        // Saving runs only in the success callback; the failure callback does nothing.
        Data.self.unLockGameRoleBuy(roleType, roleI, () =>
        {
            Data.self.SetSaveData();
        }, () =>
         {

         });
    }

    /// <summary>
    /// 升级
    /// </summary>
    public void BtnUpLv()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "升级", "面板升级子界面");
        PanelUpdate.OpenPanel(roleType, roleI);
    }

    /// <summary>
    /// 修理
    /// </summary>
    public void BtnRepair()
    {
        PanelRepairTips.OpenPanel(roleType, roleI);
    }

    public void BtnMaxLevel()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "一键满级按钮", "一键满级");

        // Special users get the gift panel for pay item 113; everyone else buys the max level
        // directly through Data.
        if (Data.self.CheckSpecialUser())
        {
            //弹出礼包
            PanelGiftNoNormal.OpenPanel(113, roleType, roleI, () =>
            {

            });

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
}
