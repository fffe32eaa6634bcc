/*
 * Fills the stat comparison view for one role: current attack, HP and fight power, plus the next
 * level's values while the role is below its maximum level. Each bar is drawn as a fraction of the
 * attack or HP of the last role slot of the same type, taken at the current role's maximum level,
 * so all roles share one scale. The UI references written in showDetials are each null-checked, so
 * any of them may be left unassigned.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PropertyDetials : MonoBehaviour
{
    public Animator detialsAni;
    public SortCompent sortCompent;

    public Transform roleNowTF;
    public Image nowAttackFill;
    public Text nowAttackNum;
    public Image nowHpFill;
    public Text nowHpNum;

    public Transform roleNextTF;
    public Image nextAttackFill;
    public Text nextAttackNum;
    public Image nextHpFill;
    public Text nextHpNum;
    public GameObject powerNext;
    public Text nowPowerTX;
    public SpriteNumber curPower;
    public SpriteNumber nextPower;

    public Transform maxLevelTF;

    private void OnEnable()
    {
        // Runs on every enable, so reopening the view plays the sound again.
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Down);
    }

    public void showDetials(RoleType roleType, int roleI, bool change)
    {
        Data.PlayerProperty[] propertys;
        int maxI;
        if (roleType == RoleType.Player)
        {
            propertys = Data.self.PlayerPropertys;
            maxI = Data.MaxPlayer - 1;
        }
        else
        {
            propertys = Data.self.CarPropertys;
            maxI = Data.MaxCar - 1;
        }
        int maxLv = RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI);
        int maxHp = GameDataSave.GetRoleMaxHp(roleType, maxI, maxLv);
        float maxAttack = RoleDataConfig.self.getRoleAttack(roleType, maxI, maxLv);
        if (sortCompent)
            sortCompent.showSort(roleType, roleI);

        int level = GameDataSave.GetLevel(roleType, roleI);

        int nowHp = GameDataSave.GetRoleMaxHp(roleType, roleI, level);
        float nowAttack = RoleDataConfig.self.getRoleAttack(roleType, roleI, level);
        // Example: a nowAttack of 60 against a maxAttack of 240 fills the attack bar to 0.25.
        float percent = nowAttack / maxAttack;
        if (nowAttackFill)
            nowAttackFill.fillAmount = percent;
        if (nowAttackNum)
            nowAttackNum.text = ((int)nowAttack).ToString();
        if (nowHpFill)
            nowHpFill.fillAmount = nowHp * 1f / maxHp;
        if (nowHpNum)
            nowHpNum.text = nowHp.ToString();

        if (nowPowerTX)
            nowPowerTX.text = RoleDataConfig.self.getRoleFight(roleType, roleI, level).ToString();
        if (curPower)
            curPower.setNumber(RoleDataConfig.self.getRoleFight(roleType, roleI, level));

        // limitLv is the level previewed in the next column. It is clamped to maxLv only in the
        // max branch, where no next values are drawn.
        int limitLv = level + 1;
        // At or above maxLv, the next column and next power are hidden and the max-level marker
        // and current power number are shown. Below maxLv the opposite holds.
        if (GameDataSave.GetLevel(roleType, roleI) >= maxLv)
        {
            limitLv = maxLv;
            if (maxLevelTF)
                maxLevelTF.gameObject.SetActive(true);
            if (roleNextTF)
                roleNextTF.gameObject.SetActive(false);
            if (powerNext)
                powerNext.SetActive(false);
            if (curPower)
                curPower.gameObject.SetActive(true);

        }
        else
        {
            if (curPower)
                curPower.gameObject.SetActive(false);
            if (maxLevelTF)
                maxLevelTF.gameObject.SetActive(false);
            if (roleNextTF)
                roleNextTF.gameObject.SetActive(true);
            if (powerNext)
                powerNext.SetActive(true);

            float nextAttack = RoleDataConfig.self.getRoleAttack(roleType, roleI, limitLv);
            percent = nextAttack / maxAttack;
            if (nextAttackFill)
                nextAttackFill.fillAmount = percent;
            if (nextAttackNum)
                nextAttackNum.text = ((int)nextAttack).ToString();

            int nextHp = GameDataSave.GetRoleMaxHp(roleType, roleI, limitLv);
            percent = nextHp * 1f / maxHp;
            if (nextHpFill)
                nextHpFill.fillAmount = percent;
            if (nextHpNum)
                nextHpNum.text = ((int)nextHp).ToString();
            if (nextPower)
                nextPower.setNumber(RoleDataConfig.self.getRoleFight(roleType, roleI, limitLv));
            // The shake plays only when the caller passes change as true and the current level is
            // 11.
            if (change)
            {
                if (level == 11)
                {
                    StartCoroutine(ShowDetialsAni());
                }
            }
        }
    }

    IEnumerator ShowDetialsAni()
    {
        // Waits 0.1 s, then restarts the Shake state from time 0. Layer -1 makes Animator look up
        // the state by name.
        yield return new WaitForSeconds(0.1f);
        detialsAni.Play("Shake", -1, 0);
    }
}
