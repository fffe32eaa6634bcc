/*
 * Shows exactly one cost button for a role: unlock if the role isn't owned, upgrade if it is owned
 * below its max level, repair otherwise. showSettleBtn stores the role type and index, which
 * updateBtn and the click handlers reuse, so it must run before them.
 */
using UnityEngine;

/// <summary>
/// 按钮控制
/// </summary>
public class SettleBtnContrl : MonoBehaviour
{
    /// <summary>
    /// 解锁
    /// </summary>
    public ShowCostBtn btnUnLock;

    /// <summary>
    /// 升级
    /// </summary>
    public ShowCostBtn btnUpLv;

    /// <summary>
    /// 维修
    /// </summary>
    public ShowCostBtn btnRepair;

    /// <summary>
    /// 结算角色类型
    /// </summary>
    private RoleType roleType;

    /// <summary>
    /// 结算角色索引
    /// </summary>
    private int roleI;

    private bool success;

    private static System.Action ok;

    /// <summary>
    /// 显示按钮
    /// </summary>
    public void showSettleBtn(RoleType roleType, int roleI, bool success)
    {
        this.success = success;
        this.roleType = roleType;
        this.roleI = roleI;

        hideBtn();
        // For RMB costs, the unlock price comes from the payment config item and is truncated to
        // int; for any other currency, the configured cost number is shown.
        RoleCost cost = RoleDataConfig.self.GetUnLockCost(roleType, roleI);
        if (!GameDataSave.BeHas(roleType, roleI))
        {
            //解锁按钮
            btnUnLock.gameObject.SetActive(true);
            if (cost.buyRoleCost.costItemEnum == ItemEnum.RMB)
            {
                LPayItem item = PaymentConfig.GetPayConfigItem((int)cost.buyRoleCost.buyItemId, 1, DealPayReason.RMB, true);
                btnUnLock.SetShowCost(cost.buyRoleCost.costItemEnum, (int)item.priceInRMB, string.Empty);
            }
            else
            {
                btnUnLock.SetShowCost(cost.buyRoleCost.costItemEnum, cost.buyRoleCost.costNum, string.Empty);
            }
        }
        else if (GameDataSave.GetLevel(roleType, roleI) < RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI))
        {
            //升级按钮
            btnUpLv.gameObject.SetActive(true);
        }
        else
        {
            //维修按钮
            btnRepair.gameObject.SetActive(true);
        }
    }

    public void updateBtn()
    {
        // Applies the same three-way choice to the role stored by the last showSettleBtn call.
        hideBtn();
        RoleCost cost = RoleDataConfig.self.GetUnLockCost(roleType, roleI);
        if (!GameDataSave.BeHas(roleType, roleI))
        {
            //解锁按钮
            btnUnLock.gameObject.SetActive(true);
            if (cost.buyRoleCost.costItemEnum == ItemEnum.RMB)
            {
                LPayItem item = PaymentConfig.GetPayConfigItem((int)cost.buyRoleCost.buyItemId, 1, DealPayReason.RMB, true);
                btnUnLock.SetShowCost(cost.buyRoleCost.costItemEnum, (int)item.priceInRMB, string.Empty);
            }
            else
            {
                btnUnLock.SetShowCost(cost.buyRoleCost.costItemEnum, cost.buyRoleCost.costNum, string.Empty);
            }
        }
        else if (GameDataSave.GetLevel(roleType, roleI) < RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI))
        {
            //升级按钮
            btnUpLv.gameObject.SetActive(true);
        }
        else
        {
            //维修按钮
            btnRepair.gameObject.SetActive(true);
        }
    }

    private void hideBtn()
    {
        btnUnLock.gameObject.SetActive(false);
        btnUpLv.gameObject.SetActive(false);
        btnRepair.gameObject.SetActive(false);
    }

    #region 按钮点击事件

    public void BtnUnLock()
    {
        // On a successful purchase, the buttons are recomputed, and the current tank or car
        // selection moves to the unlocked index if that index is higher. The failure callback does
        // nothing.
        Data.self.unLockGameRoleBuy(roleType, roleI, delegate ()
        {
            showSettleBtn(roleType, roleI, success);
            if (roleType == RoleType.T_Tank && roleI > Data.self.curPlayerI)
            {
                Data.self.curPlayerI = roleI;
            }
            if (roleType == RoleType.T_Car && roleI > Data.self.curCarI)
            {
                Data.self.curCarI = roleI;
            }
        }, delegate ()
        {
        });

    }

    public void BtnUpdateLv()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "升级按钮", "升级");
        // Opens the upgrade panel for the stored role.
        PanelUpdate.OpenPanel(roleType, roleI, false);
    }

    public void BtnRepair()
    {
        // Opens the repair prompt for the stored role.
        PanelRepairTips.OpenPanel(roleType, roleI);
    }

    #endregion
}
