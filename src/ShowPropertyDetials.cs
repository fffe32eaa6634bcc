/*
 * Fills the attack, HP and power rows of a role's level panel. Each bar's fill is a ratio to a
 * reference role: the last entry of the player or car range, taken at the shown role's max level.
 * Index 0 of each PropertyItem array shows the current level and index 1 the next level. At max
 * level the next-level section is hidden and the max-level marker is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShowPropertyDetials : MonoBehaviour
{
    [System.Serializable]
    public class PropertyItem
    {
        public GameObject propertyObj;  
        public Text propertyName;
        public Image propertyImgFill;
        public Text propertyNum;
        public SpriteNumber propertyNumSpr;
        public Text propertyAdd;
    }

    public SortCompent sortCompent; // 排序相关
    public PropertyItem[] attackProperty;
    public PropertyItem[] hpProperty;
    public PropertyItem[] powerProperty;// 战力
    public GameObject nextPropertyTF;
    public Transform maxLevelTF;

    /// <summary>
    /// The level sound plays every time the panel is enabled.
    /// </summary>
    private void OnEnable()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Down);
    }

    /// <summary>
    /// 按照等级 将数据展示到UI上
    /// </summary>
    /// <param name="roleType"></param>
    /// <param name="roleI"></param>
    public void showDetials(RoleType roleType, int roleI)
    {
        Data.PlayerProperty[] playerPropertys = (roleType == RoleType.T_Sheep) ? Data.self.PlayerPropertys : Data.self.CarPropertys;
        // The reference is the last role index, the role assumed to have the highest stats. Any
        // non-sheep type counts against MaxCar.
        int maxI = (roleType == RoleType.T_Sheep) ? Data.MaxPlayer : Data.MaxCar;
        maxI = maxI - 1;
        // The reference role is read at the shown role's max level, not at its own max level.
        int maxROLELv = RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI);
        float orignHp = GameDataSave.GetRoleMaxHp(roleType, maxI, maxROLELv);
        float orignHarm = (float)RoleDataConfig.self.getRoleAttack(roleType, maxI, maxROLELv);
        if (sortCompent)
        {
            sortCompent.showSort(roleType, roleI);
        }
        int roleLV = GameDataSave.GetLevel(roleType, roleI);
        float wideH;
        float nowHarm = (float)RoleDataConfig.self.getRoleAttack(roleType, roleI, roleLV);
        // Example: attack 120 against a reference of 400 gives a fill of 0.3.
        wideH = nowHarm / orignHarm;
        ShowProperty(attackProperty[0], wideH, "攻击", (int)nowHarm, 0);

        float nowHp = GameDataSave.GetRoleMaxHp(roleType, roleI, roleLV);
        wideH = nowHp / orignHp;
        // Sheep show the label 生命 and other types show 耐久.
        string hpStr = (roleType == RoleType.T_Sheep) ? "生命" : "耐久";
        ShowProperty(hpProperty[0], wideH, hpStr, (int)nowHp, 0);
        if (roleType == RoleType.T_Car)
        {
            // The power row reuses the current HP ratio as its bar fill.
            ShowProperty(powerProperty[0], wideH, "战力", RoleDataConfig.self.getRoleFight(roleType, roleI, roleLV), 0);
        }
        else if (powerProperty[0].propertyObj)
        {
            powerProperty[0].propertyObj.SetActive(false);
        }

        int nextLv = roleLV + 1;
        // The level is read again from the save. A role at or above its max shows the marker and
        // skips the next-level rows.
        if (GameDataSave.GetLevel(roleType, roleI) >= maxROLELv)
        {
            nextLv = maxROLELv;
            if (maxLevelTF)
            {
                maxLevelTF.gameObject.SetActive(true);
            }
            if (nextPropertyTF)
            {
                nextPropertyTF.SetActive(false);
            }
        }
        else
        {
            if (maxLevelTF)
            {
                maxLevelTF.gameObject.SetActive(false);
            }
            if (nextPropertyTF)
            {
                nextPropertyTF.SetActive(true);
            }

            float nextHarm = (float)RoleDataConfig.self.getRoleAttack(roleType, roleI, nextLv);
            float nextWideH = nextHarm / orignHarm;
            ShowProperty(attackProperty[1], nextWideH, "攻击", (int)nextHarm, 0);

            float nextHp = GameDataSave.GetRoleMaxHp(roleType, roleI, nextLv);
            nextWideH = nextHp / orignHp;
            ShowProperty(hpProperty[1], nextWideH, hpStr, (int)nextHp, 0);
            if (roleType == RoleType.T_Car && roleLV < maxROLELv)
            {
                ShowProperty(powerProperty[1], wideH, "战力", RoleDataConfig.self.getRoleFight(roleType, roleI, nextLv), 0);
            }
            else if (powerProperty[1].propertyObj)
            {
                powerProperty[1].propertyObj.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Writes to whichever optional widgets the row has. The add label always reads "+" followed by
    /// addNum, which is "+0" for these calls.
    /// </summary>
    void ShowProperty(PropertyItem propertyItem, float fill, string name, int num, int addNum = 0)
    {
        if (propertyItem.propertyObj)
        {
            propertyItem.propertyObj.SetActive(true);
        }
        if (propertyItem.propertyImgFill)
        {
            propertyItem.propertyImgFill.fillAmount = fill;
        }
        if (propertyItem.propertyName)
        {
            propertyItem.propertyName.text = name;
        }
        if (propertyItem.propertyNum)
        {
            propertyItem.propertyNum.text = num.ToString();
        }
        if (propertyItem.propertyNumSpr)
        {
            propertyItem.propertyNumSpr.setNumber(num);
        }
        if (propertyItem.propertyAdd)
        {
            propertyItem.propertyAdd.text = "+" + addNum;
        }
    }

}
