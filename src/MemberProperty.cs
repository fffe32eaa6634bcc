/*
 * Fills a partner detail panel for role index roleI. It shows attack, or healing for index 3, and
 * HP, each with its per-level gain and a fill bar measured against the last role index at its max
 * level. Values come from Data.self.RabbitPropertys, RoleDataConfig and GameDataSave. It then
 * writes three tips from item names and role config, and plays a Shake animation when the role is
 * at level 11.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MemberProperty : MonoBehaviour {

    public Animator detialsAni;
    [CNName("当前攻击或防御", false)]
    public Text propertyType;
    [CNName("当前攻击或防御数值", false)]
    public Text propertyTypeNum;
    public Text propertyTypeNum1;
    [CNName("当前攻击或防御成长值", false)]
    public Text propertyTypeAddNum;
    public Image properTypImgFill;
    [CNName("生命", false)]
    public Text propertyHpNum;
    public Text propertyHpNum1;
    [CNName("生命成长值", false)]
    public Text propertyHpAddNum;
    public Image propertyHpImgFill;

    public Text tip1;
    public Text tip2;
    public Text tip3;

    public void ShowDetials(RoleType roleType, int roleI,bool change)
    {
        Data.PlayerProperty roleProperty = Data.self.RabbitPropertys[roleI];
        RoleData roleData = RoleDataConfig.self.rabbitsDataConfig[roleI];
        // The last role index serves as the reference for both bar maxima.
        int maxPalyerI = Data.MaxPlayer - 1;
        int maxLv = RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI);
        float maxHp = GameDataSave.GetRoleMaxHp(roleType, maxPalyerI, maxLv);
        float maxAttack = RoleDataConfig.self.getRoleAttack(roleType, maxPalyerI, maxLv);
        int roleLv = GameDataSave.GetLevel(roleType, roleI);
        int roleMaxHp = GameDataSave.GetRoleMaxHp(roleType, roleI, roleLv);
        // Below upStageLV: BaseDamage + level × DamageAddWithLevel, each truncated to int.
        // Example: base 5, gain 2, level 4 gives 5 + 8 = 13.
        float curLvRoleProperty = (int)roleProperty.BaseDamage + (roleLv) * (int)roleProperty.DamageAddWithLevel;
        // Ten levels at the first rate, then the rest at the second. Example: base 10, gains 3 and
        // 5, maxLv 20 gives 10 + 30 + 50 = 90.
        float maxRoleProperty = (int)Data.self.RabbitPropertys[maxPalyerI].BaseDamage + 10 * (int)Data.self.RabbitPropertys[maxPalyerI].DamageAddWithLevel
            + (maxLv-10) * (int)Data.self.RabbitPropertys[maxPalyerI].DamageAddWithLevel2;
        if (roleLv >= roleData.upStageLV)
        {
            // From upStageLV on, the same two-rate formula applies with a fixed 10 levels at the
            // first rate, whatever upStageLV is.
            curLvRoleProperty = (int)roleProperty.BaseDamage + 10 * (int)roleProperty.DamageAddWithLevel + (roleLv - 10) * (int)roleProperty.DamageAddWithLevel2;
        }
        if (roleI == 3)
        {
            propertyType.text = "治疗";
        }
        else
        {
            propertyType.text = "攻击";
        }
        // The bar uses unscaled values, e.g. 13 / 90 ≈ 0.14.
        properTypImgFill.fillAmount = curLvRoleProperty/ maxRoleProperty;
        // Non-healer values display ×10, so 13 shows as "130"; index 3 shows as is.
        propertyTypeNum.text = (curLvRoleProperty*((roleI!=3)?10:1)).ToString();
        propertyTypeNum1.text = (curLvRoleProperty * ((roleI != 3) ? 10 : 1)).ToString();
        if (roleLv < roleData.upStageLV)
        {
            propertyTypeAddNum.text = "+" + ((int)(roleProperty.DamageAddWithLevel) * ((roleI != 3) ? 10 : 1)).ToString();
        }
        else
        {
            propertyTypeAddNum.text = "+" + ((int)(roleProperty.DamageAddWithLevel2) * ((roleI != 3) ? 10 : 1)).ToString();
        }
        propertyHpImgFill.fillAmount = (((float)roleMaxHp)/ maxHp);
        propertyHpNum.text = roleMaxHp.ToString();
        propertyHpNum1.text = roleMaxHp.ToString();
        propertyHpAddNum.gameObject.SetActive(roleLv < maxLv);
        if (roleLv < roleData.upStageLV)
        {
            propertyHpAddNum.text = "+" + roleProperty.HpAddWithLevel;
        }
        else
        {
            propertyHpAddNum.text = "+" + roleProperty.HpAddWithLevel2;
        }
        // Below max level the gains and the first number labels show; at max level the gains hide
        // and propertyTypeNum1 and propertyHpNum1 show instead.
        propertyTypeAddNum.gameObject.SetActive(roleLv < maxLv);
        propertyHpAddNum.gameObject.SetActive(roleLv < maxLv);
        propertyTypeNum.gameObject.SetActive(roleLv < maxLv);
        propertyTypeNum1.gameObject.SetActive(roleLv >= maxLv);
        propertyHpNum.gameObject.SetActive(roleLv < maxLv);
        propertyHpNum1.gameObject.SetActive(roleLv >= maxLv);

        tip1.text = "与"+LItemManager.Instance.GetItem(ItemID.GetRoleItemID(RoleType.T_Sheep, roleI)).name+"同上场属性+"+roleData.addPropertyPerent+"%";
        if (roleData.hurtAdditionEnemy == BiontType.NORMAL)
        {
            tip2.text = "";
        }
        else
        {
            tip2.text = "对" + roleData.hurtAdditionEnemy.ToString() + "造成" + roleData.hurtAdditionNum * 100 + "%额外伤害";
        }
        // Index 3 replaces the extra-damage text with the healing text.
        if (roleI == 3)
        {
            tip2.text = "可对我方角色进行治疗";
        }
        // Index 5 overwrites tip2 again and uses the summon text that requires the role to be on
        // the field.
        if (roleI == 5)
        {
            tip2.text = "对所有狼造成" + roleData.hurtAdditionNum * 100 + "%额外伤害";
            tip3.text ="拥有"+ LItemManager.Instance.GetItem(ItemID.GetRoleItemID(RoleType.T_Sheep, roleI)).name + "即可召唤此伙伴" + "<color=#ff0000>（角色需上场才可召唤)</color>";
        }
        else
        {
            tip3.text = "拥有" + LItemManager.Instance.GetItem(ItemID.GetRoleItemID(RoleType.T_Sheep, roleI)).name + "即可召唤此伙伴（角色不上场也可召唤)";
        }
        // Shake plays only at exactly level 11 and only when an Animator is assigned.
        if (detialsAni && roleLv==11)
        {
            StartCoroutine(ShowDetialsAni());
        }
    }

    IEnumerator ShowDetialsAni()
    {
        // Scaled-time delay, so it stalls while Time.timeScale is 0.
        yield return new WaitForSeconds(0.1f);
        detialsAni.Play("Shake",-1,0f);
    }
}
