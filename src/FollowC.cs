/*
 * Awake publishes the instance as FollowC.self and caches its transform. Other code then drives
 * its animator through StateI, hands it a player to follow, and adds or drops virus buffs. Max hp
 * comes from the saved car entry at id, and damage from the car property table by upgrade level.
 */
using System.Collections.Generic;
using UnityEngine;

// The car that follows the player and flies in the fly mode (FollowC.self, the one in the scene).
// It follows its player, takes hits, deals the car's damage (FlyShootBullet) and carries the virus
// buffs stuck on it.
public class FollowC : Biont
{
    /// <summary>
    /// SetState sends the value as the animator's StateI: None 0, FlyShoot_Ready 1.
    /// </summary>
    public enum StateEnum
    {
        None,
        FlyShoot_Ready,
    }

    public static FollowC self;

    public int id;
    public Transform[] buffPoints;

    [System.NonSerialized]
    public bool IsStandBy;
    [System.NonSerialized]
    public List<VirusBuff> virusBuffs = new List<VirusBuff>();

    void Awake()
    {
        self = this;
        myTF = transform;
    }

    public void SetState(StateEnum state)
    {
        GetAnimator().SetInteger("StateI", (int)state);
    }

    public void ShowFlyComeInAni()
    {
        GetAnimator().Play("FlyComeIn", -1, 0);
    }

    public void SetPlayerTarget(Player player)
    {
        moveTargetObj = player;
    }

    public void SetHpInit()
    {
        // Only maxHp is set here; the saved value is truncated to int.
        maxHp = (int)Data.self._saveCar[id].MaxHp;
    }

    public void ResetExistEnemy(Enemy enemy)
    {
        // Clears the target only when it is this very enemy.
        if (attackTargetObj == enemy)
        {
            attackTargetObj = null;
        }
    }

    public void SetVirusBuff(VirusBuff buff)
    {
        virusBuffs.Add(buff);
    }

    public void RemoveVirusBuff(VirusBuff buff)
    {
        virusBuffs.Remove(buff);
    }

    public override int GetDamage()
    {
        Data.PlayerProperty pro = Data.self.CarPropertys[id];
        int level = GameDataSave.GetLevel(RoleType.T_Car, id);
        // Above level 10 the second rate applies per extra level: base 10, rates 2 and 1, level 12
        // gives 10+20+2 = 32.
        if (level <= 10)
        {
            return (int)pro.BaseDamage + (int)pro.DamageAddWithLevel * level;
        }
        return (int)pro.BaseDamage + (int)pro.DamageAddWithLevel * 10 + (int)pro.DamageAddWithLevel2 * (level - 10);
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        if (isDead || BeInvincible || attack <= 0)
        {
            return;
        }
        curHp -= attack;
        // Reaching 0 or below only sets isDead here.
        if (curHp <= 0)
        {
            isDead = true;
        }
    }
}
