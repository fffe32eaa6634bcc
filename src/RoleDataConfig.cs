/*
 * Holds the inspector-set role tables and cost tables for three role types (sheep, car, rabbit)
 * and answers lookups by role type and array index. The one instance publishes itself through the
 * static self in Start, so code that reads self before that Start runs finds it unset. Most
 * getters branch on RoleType to the matching RoleData array and pass the work to that RoleData.
 * getRepairCost and GetUpLvCost read this class's own cost arrays, and GetUpLvCost also takes the
 * saved level from GameDataSave. GetRabbitCDTime works from Data.self.PlayerPropertys rather than
 * from the arrays here.
 */
using UnityEngine;
using System;
using KV;

#region 数据结构
/// <summary>
/// One purchase entry: which item is spent and how much, and which item and how many are received.
/// getRepairCost fills only costItemEnum and costNum.
/// </summary>
[System.Serializable]
public class CostDatas
{
    [CNName("购买消耗类型", false)]
    public ItemEnum costItemEnum; //购买时消耗的类目
    [CNName("购买物品ID", false)]
    public ItemEnum buyItemId; // 购买后产生资源的byitemID
    [CNName("购买数目", false)]
    public int buyNums; //获得的数目
    [CNName("价格", false)]
    public int costNum; // 价格
}

/// <summary>
/// 购买消耗
/// </summary>
[System.Serializable]
public class RoleCost
{
    /// <summary>
    /// Base unlock cost. The two debris fields below are tied by VisibilityWithBool to beUseDebris.
    /// </summary>
    public CostDatas buyRoleCost;// 原本花费
    [CNName("是否可用碎片购买", false)]
    public bool beUseDebris; // 是否可用碎片购买
    [KV.VisibilityWithBool("beUseDebris", true)]
    public ItemEnum debrisType; // 碎片的类型
    [KV.VisibilityWithBool("beUseDebris", true)]
    public int costDedirsNum; // 碎片数目
}

/// <summary>
/// 修理相关
/// </summary>
[System.Serializable]
public class RepairCostData
{
    /// <summary>
    /// getRepairCost scans these in array order and takes the first whose repairPercent is below
    /// the asked percent, so entries need to run from high to low threshold. The last two entries
    /// also serve as the zero-percent prices.
    /// </summary>
    public int repairPercent;
    public ItemEnum itemEnum;
    public int costNum;
}

#endregion

public class RoleDataConfig : MonoBehaviour
{
    public static RoleDataConfig self;
    public RepairCostData[] repairCost;

    /// <summary>
    /// Indexed by the role's current level.
    /// </summary>
    public CostDatas[] sheepUpLvCost;
    /// <summary>
    /// Indexed by role index, not level. GetUpLvCost reads it only for a sheep at level 10.
    /// </summary>
    public CostDatas[] sheepUpLevelCost;

    public CostDatas[] carUpLvCost;
    /// <summary>
    /// Used as the level cost table for RoleType.T_Rabbit.
    /// </summary>
    public CostDatas[] panterUpLvCost;
    // 角色配置数据
    public RoleData[] sheepsDataConfig;
    public RoleData[] carsDataConfig;
    public RoleData[] rabbitsDataConfig;

    private void Start()
    {
        self = this;
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public void LoadRolePayConfigData()
    {
        // Each RoleData is handed its own type and array slot so it can load its pay data.
        for (int i = 0; i < sheepsDataConfig.Length; i++)
        {
            sheepsDataConfig[i].LoadPayData(RoleType.T_Sheep, i);
        }

        for (int i = 0; i < carsDataConfig.Length; i++)
        {
            carsDataConfig[i].LoadPayData(RoleType.T_Car, i);
        }

        for (int i = 0; i < rabbitsDataConfig.Length; i++)
        {
            rabbitsDataConfig[i].LoadPayData(RoleType.T_Rabbit, i);
        }
    }

    /// <summary>
    /// 获得攻击力
    /// </summary>
    public int getRoleAttack(RoleType roleType, int roleI, int lv)
    {
        // 通过是哪个类型的角色 和  等级获得角色的“攻击力”
        if (roleType == RoleType.T_Sheep)
        {
            return sheepsDataConfig[roleI].GetAttack(lv);
        }
        else if (roleType == RoleType.T_Car)
        {
            return carsDataConfig[roleI].GetAttack(lv);
        }
        else if (roleType == RoleType.T_Rabbit)
        {
            return rabbitsDataConfig[roleI].GetAttack(lv);
        }
        // Any type other than the three listed gives 0 attack, while the other getters below send
        // every non-sheep, non-car type to the rabbit array.
        return 0;
    }

    /// <summary>
    /// 获得战力Fight
    /// </summary>
    /// <param name="roleType"></param>
    /// <param name="roleI"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public int getRoleFight(RoleType roleType, int roleI, int lv)
    {
        if (roleType == RoleType.T_Sheep)
        {
            return sheepsDataConfig[roleI].GetFight(lv);
        }
        else if (roleType == RoleType.T_Car)
        {
            return carsDataConfig[roleI].GetFight(lv);
        }
        else
        {
            return rabbitsDataConfig[roleI].GetFight(lv);
        }
    }  
    /// <summary>
    /// 获得修理价格
    /// </summary>
    /// <param name="percent"></param>
    /// <param name="roleType"></param>
    /// <returns></returns>
    public CostDatas getRepairCost(int percent, RoleType roleType)
    {
        // A full 100 percent has no repair cost and returns null, so callers must handle null.
        if (percent == 100)
        {
            return null;
        }
        CostDatas tempData = new CostDatas();
        // At zero percent the fixed last entries are used: the second-to-last for cars and the
        // last for every other type. The array must have at least two entries.
        if (percent == 0)
        {
            if (roleType == RoleType.T_Car)
            {
                tempData.costItemEnum = repairCost[repairCost.Length - 2].itemEnum;
                tempData.costNum = repairCost[repairCost.Length - 2].costNum;
            }
            else
            {
                tempData.costItemEnum = repairCost[repairCost.Length - 1].itemEnum;
                tempData.costNum = repairCost[repairCost.Length - 1].costNum;
            }
            return tempData;

        }
        // Example: thresholds {80, 50, 20} and percent 60 fail 60 > 80, then match 60 > 50 and
        // return the second entry. A percent at or below every threshold falls through to null.
        for (int i = 0; i < repairCost.Length; i++)
        {
            if (percent > repairCost[i].repairPercent)
            {
                tempData.costItemEnum = repairCost[i].itemEnum;
                tempData.costNum = repairCost[i].costNum;
                return tempData;
            }
        }
        return null;
    }


    /// <summary>
    /// 获得角色数据
    /// </summary>
    /// <param name="roleType"></param>
    /// <param name="roleI"></param>
    /// <returns></returns>
    public RoleData GetRoleData(RoleType roleType, int roleI)
    {
        if (roleType == RoleType.T_Sheep)
        {
            return sheepsDataConfig[roleI];
        }
        else if (roleType == RoleType.T_Car)
        {
            return carsDataConfig[roleI];
        }
        else
        {
            return rabbitsDataConfig[roleI];
        }
    }

    /// <summary>
    /// 获得 当前等级角色升级消耗
    /// </summary>
    /// <param name="roleType"></param>
    /// <param name="roleI"></param>
    /// <returns></returns>
    public CostDatas GetUpLvCost(RoleType roleType, int roleI)
    {
        CostDatas tempCostData = new CostDatas();
        // The saved level indexes the cost table. Each branch clamps it to the last entry so a
        // role at or past the table's end reuses the final cost.
        int roleLevel = GameDataSave.GetLevel(roleType, roleI);
        if (roleType == RoleType.T_Car)
        {
            if (roleLevel >= carUpLvCost.Length)
            {
                roleLevel = carUpLvCost.Length - 1;
            }
            tempCostData = carUpLvCost[roleLevel];
        }
        else if (roleType == RoleType.T_Sheep)
        {
            if (roleLevel >= sheepUpLvCost.Length)
            {
                roleLevel = sheepUpLvCost.Length - 1;
            }
            tempCostData = sheepUpLvCost[roleLevel];

            // A sheep at level 10, after clamping, takes its per-role cost from
            // sheepUpLevelCost[roleI] instead of the level table. That array needs an entry for
            // each sheep role that can reach level 10.
            if (roleType == RoleType.T_Sheep && roleLevel == 10)
            {
                tempCostData = sheepUpLevelCost[roleI];
            }
        }
        else if (roleType == RoleType.T_Rabbit)
        {
            if (roleLevel >= panterUpLvCost.Length)
            {
                roleLevel = panterUpLvCost.Length - 1;
            }
            tempCostData = panterUpLvCost[roleLevel];
            if (roleType == RoleType.T_Rabbit && roleLevel == 10)
            {
                tempCostData = panterUpLvCost[roleLevel];
            }
        }
        // For a role type outside the three branches, the empty CostDatas created at the top is
        // returned.
        return tempCostData;
    }

    /// <summary>
    /// 获得角色最大等级
    /// </summary>
    /// <param name="roleType"></param>
    /// <param name="roleI"></param>
    /// <returns></returns>
    public int GetRoleMaxLevel(RoleType roleType, int roleI)
    {
        if (roleType == RoleType.T_Sheep)
        {
            return sheepsDataConfig[roleI].GetMaxLV();
        }
        else if (roleType == RoleType.T_Car)
        {
            return carsDataConfig[roleI].GetMaxLV();
        }
        else
        {
            return rabbitsDataConfig[roleI].GetMaxLV();
        }
    }

    /// <summary>
    /// 获得角色解锁价格
    /// </summary>
    /// <param name="roleType"></param>
    /// <param name="roleI"></param>
    /// <returns></returns>
    public RoleCost GetUnLockCost(RoleType roleType, int roleI)
    {
        if (roleType == RoleType.T_Sheep)
        {
            return sheepsDataConfig[roleI].GetBuyPay();
        }
        else if (roleType == RoleType.T_Car)
        {
            return carsDataConfig[roleI].GetBuyPay();
        }
        else
        {
            return rabbitsDataConfig[roleI].GetBuyPay();
        }
    }

    /// <summary>
    /// 获得角色的星级
    /// </summary>
    /// <param name="roleType"></param>
    /// <param name="roleI"></param>
    /// <returns></returns>
    public int GetStarLV(RoleType roleType, int roleI)
    {
        if (roleType == RoleType.T_Sheep)
        {
            return sheepsDataConfig[roleI].GetStarLV();
        }
        else if (roleType == RoleType.T_Car)
        {
            return carsDataConfig[roleI].GetStarLV();
        }
        else
        {
            return rabbitsDataConfig[roleI].GetStarLV();
        }
    }

    /// <summary>
    /// Summon cooldown grows in two linear stages: SummonCdAddWithLevel1 per level up to 10, then
    /// SummonCdAddWithLevel2 per level after that. Example: base 5, add1 0.5, add2 0.2 at level 12
    /// gives 5 + 0.5×10 + 0.2×2 = 10.4.
    /// </summary>
    public float GetRabbitCDTime(int lv, int roleI)
    {
        if (lv <= 10)
        {
            return Data.self.PlayerPropertys[roleI].SummonCdBase + Data.self.PlayerPropertys[roleI].SummonCdAddWithLevel1 * lv;
        }
        else
        {
            return Data.self.PlayerPropertys[roleI].SummonCdBase + Data.self.PlayerPropertys[roleI].SummonCdAddWithLevel2 * (lv - 10) + Data.self.PlayerPropertys[roleI].SummonCdAddWithLevel1 * 10;
        }
    }
}
