/*
 * Fills a role's detail panel with attack and HP values, fill bars, per-level gains and the
 * matching rabbit's name, description, portrait and cooldowns. showDetials first hands the role to
 * SortCompent.showSort for the star, level and power display. It then measures the bars against
 * the last role index of the same kind, taken at the shown role's max level, and finally calls
 * ShowPanterDetials. At level 11 it also plays Shake after 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPropertyShow : MonoBehaviour
{
    /// <summary>
    /// 动画播放组件
    /// </summary>
    public Animator detialsAni;
    /// <summary>
    /// 属性运转条
    /// </summary>
    public SortCompent sortCompent;
    /// <summary>
    /// 当前攻击力文字
    /// </summary>
    public Text attackTX;
    public Text attackTX1;
    /// <summary>
    /// 下级的攻击力文字
    /// </summary>
    public Text addAttackTX;
    /// <summary>
    /// 进度条
    /// </summary>
    public Image attackFill;
    /// <summary>
    /// 当前生命值文字
    /// </summary>
    public Text hpTX;
    public Text hpTX1;
    /// <summary>
    /// 下级的生命值文字
    /// </summary>
    public Text addHpTX;
    /// <summary>
    /// 进度条
    /// </summary>
    public Image hpFill;

    /// <summary>
    /// 对应兔子的名字
    /// </summary>
    public Text panterNameTX;
    /// <summary>
    /// 对应兔子的头像
    /// </summary>
    public Image panterHeadImg;
    /// <summary>
    /// 对应兔子的属性说明
    /// </summary>
    public Text panterDetialTX;
    /// <summary>
    /// 对应兔子的下级属性说明
    /// </summary>
    public GameObject panterNextJT;
    /// <summary>
    /// 当前冷却时间
    /// </summary>
    public Text panterCDTime;
    /// <summary>
    /// 下级冷却时间
    /// </summary>
    public Text panterNextCDTime;

    void OnEnable()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Down);
    }

    /// <summary>
    /// 显示小车属性
    /// </summary>
    /// <param name="roleType">车辆类型</param>
    /// <param name="roleI">车辆类型I</param>
    public void showDetials(RoleType roleType, int roleI, bool change)
    {
        // T_Cat reads the player property and sheep tables. Every other type reads the car tables,
        // so roleI must be a valid index in the table chosen.
        Data.PlayerProperty[] propertyDatas = roleType == RoleType.T_Cat ? Data.self.PlayerPropertys : Data.self.CarPropertys;
        RoleData roleData = roleType == RoleType.T_Cat ? RoleDataConfig.self.sheepsDataConfig[roleI] : RoleDataConfig.self.carsDataConfig[roleI];
        // Highest index of this kind, used as the reference for both bars.
        int maxRoleI = (roleType == RoleType.T_Cat ? Data.MaxPlayer : Data.MaxCar) - 1;
        int maxLV = RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI);
        float maxHp = GameDataSave.GetRoleMaxHp(roleType, maxRoleI, maxLV);
        float maxAttack = RoleDataConfig.self.getRoleAttack(roleType, maxRoleI, maxLV);

        sortCompent.showSort(roleType, roleI);

        //属性值显示
        int curLV = GameDataSave.GetLevel(roleType, roleI);
        int curHp = GameDataSave.GetRoleMaxHp(roleType, roleI, curLV);
        float curAttack = RoleDataConfig.self.getRoleAttack(roleType, roleI, curLV);

        // For example, 30 attack against a reference of 120 fills a quarter of the bar.
        float attackVal = curAttack / maxAttack;
        attackFill.fillAmount = attackVal;
        attackTX.text = curAttack.ToString();
        attackTX1.text = curAttack.ToString();
        // Below upStageLV the gain shown is attackWithLevel, and from that level on it is
        // attackWithLevel1. HP follows the same split with HpAddWithLevel and HpAddWithLevel2.
        if (curLV < roleData.upStageLV)
        {
            addAttackTX.text = "+" + roleData.attackWithLevel.ToString();
        }
        else
        {
            addAttackTX.text = "+" + roleData.attackWithLevel1.ToString();
        }

        // 1f forces float division, since curHp is an int. For example, 450 of 900 gives 0.5.
        hpFill.fillAmount = 1f * curHp / maxHp;
        hpTX.text = curHp.ToString();
        hpTX1.text = curHp.ToString();
        if (curLV < roleData.upStageLV)
        {
            addHpTX.text = "+" + propertyDatas[roleI].HpAddWithLevel;
        }
        else
        {
            addHpTX.text = "+" + propertyDatas[roleI].HpAddWithLevel2;
        }

        // Below max level the first texts and the gains are shown. At max level the second texts
        // are shown alone, with no gain.
        attackTX.gameObject.SetActive(curLV < maxLV);
        attackTX1.gameObject.SetActive(curLV >= maxLV);
        hpTX.gameObject.SetActive(curLV < maxLV);
        hpTX1.gameObject.SetActive(curLV >= maxLV);
        addAttackTX.gameObject.SetActive(curLV < maxLV);
        addHpTX.gameObject.SetActive(curLV < maxLV);

        ShowPanterDetials(roleType, roleI);
        if (detialsAni && curLV == 11)
        {
            StartCoroutine(ShowDetialsAni());
        }
    }
    private IEnumerator ShowDetialsAni()
    {
        yield return new WaitForSeconds(0.1f);
        detialsAni.Play("Shake", -1, 0);
    }

    /// <summary>
    /// 显示兔子的属性
    /// </summary>
    /// <param name="roleType">兔子类型</param>
    /// <param name="roleI">兔子类型I</param>
    private void ShowPanterDetials(RoleType roleType, int roleI)
    {
        // Always reads rabbit data by this roleI, whatever roleType is. The name uses item 30 +
        // roleI and the portrait uses panterHeadImg[roleI].
        RoleData roleData = RoleDataConfig.self.GetRoleData(RoleType.T_Rabbit, roleI);
        //名字图标
        panterNameTX.text = LItemManager.Instance.GetItem(30 + roleI).name;
        //CD 属性说明 当前等级CD 以及对应升级外观
        panterDetialTX.text = roleData.memberType + "，";

        // Index 3 describes healing and index 5 a bonus against all wolves. Others name
        // hurtAdditionEnemy. hurtAdditionNum is a fraction, so 0.2 shows as 20.
        switch (roleI)
        {
            case 3:
                panterDetialTX.text += "可对我方角色进行治疗";
                break;
            case 5:
                panterDetialTX.text += "对所有狼造成" + roleData.hurtAdditionNum * 100 + "%额外伤害";
                break;
            default:
                panterDetialTX.text += "对" + roleData.hurtAdditionEnemy + "造成" + roleData.hurtAdditionNum * 100 + "%额外伤害";
                break;
        }
        panterHeadImg.sprite = Constant.self.panterHeadImg[roleI];

        //当前等级 冷却时间
        int lv = GameDataSave.GetLevel(roleType, roleI);
        // The level comes from roleType, so the cooldown follows the role's own level.
        panterCDTime.text = RoleDataConfig.self.GetRabbitCDTime(lv, roleI) + "秒";
        lv += 1;
        //下一级 冷却时间
        if (lv > RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI))
        {
            panterNextCDTime.gameObject.SetActive(false);
            panterNextJT.gameObject.SetActive(false);
        }
        else
        {
            panterNextCDTime.gameObject.SetActive(true);
            panterNextJT.gameObject.SetActive(true);
            panterNextCDTime.text = RoleDataConfig.self.GetRabbitCDTime(lv, roleI) + "秒";
        }
    }
}
