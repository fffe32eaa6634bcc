/*
 * Groups flag enemies under a captain. Each main flag monster raises a global counter and
 * registers itself under the new value. Followers enabled later take the current counter, become
 * invincible and fetch that captain. A follower refuses tornado pulls and bubbles until its
 * captain has dissolved, which happens when the captain is pulled, bubbled or disabled. The order
 * of enabling matters, since a follower joins the captain enabled most recently.
 */
using UnityEngine;
using DG.Tweening;
public class EnemyFlag : Enemy {
    /// <summary>
    /// 是否是主角
    /// </summary>
    public bool isMainFlgMonster;

    /// <summary>
    /// 当前怪所属组的主角
    /// </summary>
    [System.NonSerialized]
    public EnemyFlag captain;

    int curFlagNum;

    public bool isDissolve;
    protected override void SubOnEnable()
    {
        isDissolve = false;
        if (isMainFlgMonster)
        {
            // Pre-increment, so each captain gets a new number one above the last.
            curFlagNum = ++Data.self.curFlagNum;
            Data.self.setFlagMonster(curFlagNum, this);
        }
        else
        {
            curFlagNum = Data.self.curFlagNum;
            BeInvincible = true;
            // Followers take the number without incrementing it, sharing the latest captain's
            // slot.
            captain = Data.self.getFlagMonster(curFlagNum);
        }
        base.SubOnEnable();
    }

    protected override void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
    {
        // Every hurt type only turns it red, whatever the force or duration.
        SetTurnRed();
    }
    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        if (isMainFlgMonster)
        {
            isDissolve = true;
        }
        else if (!captain.isDissolve)
        {
            return false;
        }
        return base.GetIsCanBeAdsorption(tornado);
    }

    public override bool CreateBubble()
    {
        if (isMainFlgMonster)
        {
            isDissolve = true;
        }
        else if (!captain.isDissolve)
        {
            return false;
        }
        return base.CreateBubble();
    }
    protected override void SubDisable()
    {
        if (isMainFlgMonster)
            isDissolve = true;
    }
}
