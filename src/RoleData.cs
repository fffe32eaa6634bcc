/*
 * Holds one role's editor-configured stats and costs and derives level-based values from them.
 * LoadPayData must run first: it records the role type, slot and item id and caches the payment
 * tables read by GetUplvPay. GetFight, GetStarLV, GetName and GetBuyPay all depend on the values
 * it stores.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RoleData
{
    [CNName("角色ID")]
    public ItemEnum itemEnum;
    [CNName("角色最高等级")]
    public int MaxLevel;
    [CNName("角色星级")]
    public StarLV starLv;
    [CNName("进阶等级")]
    public int upStageLV;
    public Sprite[] nameByLV;

    [CNName("基础攻击")]
    public int baseAttack;
    [CNName("攻击增加量1")]
    public int attackWithLevel;
    [CNName("攻击增加量2")]
    public int attackWithLevel1;

    [CNName("战力血量系数")]
    public float fightMulitpleWithHp;
    [CNName("战力攻击系数")]
    public float fightMulitpleWithAttack;

    public bool beRabbit;
    [KV.VisibilityWithBool("beRabbit")]
    public MemberType memberType;
    [KV.VisibilityWithBool("beRabbit")]
    public Sprite memberTypeNameImg;
    [KV.VisibilityWithBool("beRabbit")]
    public Sprite memberTypeShowImg;
    [KV.VisibilityWithBool("beRabbit")]
    public int addPropertyPerent;
    [KV.VisibilityWithBool("beRabbit")]
    public BiontType hurtAdditionEnemy;
    [KV.VisibilityWithBool("beRabbit")]
    public float hurtAdditionNum;


    public RoleCost buyCostData;

    Dictionary<PayType, PaymentData> buyPayData = new Dictionary<PayType, PaymentData>();
    /// <summary>
    /// Index i holds the upgrade payment table for level i + 1; LoadPayData fills it for levels 1
    /// to MaxLevel.
    /// </summary>
    List<Dictionary<PayType, PaymentData>> upLVPayData = new List<Dictionary<PayType, PaymentData>>();

    RoleType roleType;
    int roleI;
    int roleItemID;

    public void LoadPayData(RoleType _roleType, int _roleI)
    {
        roleType = _roleType;
        roleI = _roleI;
        buyPayData = PaymentConfig.GetPayItem((int)itemEnum, 1, DealPayReason.BuyRole);
        for (int i = 0; i < MaxLevel; i++)
        {
            Dictionary<PayType, PaymentData> dicPD = PaymentConfig.GetPayItem((int)itemEnum, i + 1, DealPayReason.UpLevelRole);
            upLVPayData.Add(dicPD);
        }
        roleItemID = ItemID.GetRoleItemID(roleType, roleI);
    }

    /// <summary>
    /// Attack grows by attackWithLevel per level up to upStageLV and by attackWithLevel1 per level
    /// after it. Example with base 100, rates 10 and 20 and an upStageLV of 10: level 5 gives 150,
    /// and level 12 gives 100 + 100 + 40 = 240.
    /// </summary>
    public int GetAttack(int lv)
    {
        int upLevelVaule;
        if (lv < upStageLV)
            upLevelVaule = attackWithLevel * lv;
        else
            upLevelVaule = attackWithLevel * upStageLV + attackWithLevel1 * (lv - upStageLV);
        int result = (int)(baseAttack + upLevelVaule);
        return result;
    }

    public int GetMaxLV()
    {
        return MaxLevel;
    }

    public int GetFight(int lv)
    {
        Data.PlayerProperty playerProperty;
        if (roleType == RoleType.Player)
            playerProperty = Data.self.PlayerPropertys[roleI];
        else
            playerProperty = Data.self.CarPropertys[roleI];
        // Base HP and per-level HP are each truncated to int before they are combined. Fight is
        // attack times its factor plus HP times its factor, truncated to int.
        int hp = (int)playerProperty.BaseHp + (int)playerProperty.HpAddWithLevel * lv;
        int result = (int)(GetAttack(lv) * fightMulitpleWithAttack + hp* fightMulitpleWithHp);
        return result;
    }

    public RoleCost GetBuyPay()
    {
        // A positive price from the payment config overwrites costNum in the shared buyCostData;
        // otherwise the configured cost is returned unchanged.
        LPayItem playItem = PaymentConfig.GetPayConfigItem(roleItemID, 1, DealPayReason.BuyRole, true);
        if (playItem != null)
        {
            if (playItem.priceInRMB > 0)
                buyCostData.buyRoleCost.costNum = (int)playItem.priceInRMB;
        }
        return buyCostData;
    }

    /// <summary>
    /// lv is a zero-based index, so lv 0 returns the table for reaching level 1.
    /// </summary>
    public Dictionary<PayType, PaymentData> GetUplvPay(int lv)
    {
        return upLVPayData[lv];
    }

    public int GetStarLV()
    {
        int curLv = GameDataSave.GetLevel(roleType, roleI);
        // The extra star appears only above upStageLV; at exactly upStageLV the base star level is
        // returned.
        if (curLv > upStageLV)
            return (int)starLv + 1;
        return (int)starLv;
    }

    public Sprite GetName()
    {
        int curLv = GameDataSave.GetLevel(roleType, roleI);
        // nameByLV needs two sprites: index 0 is used up to upStageLV and index 1 above it.
        if(curLv > upStageLV)
            return nameByLV[1];
        return nameByLV[0];
    }
}
