/*
 * Player subclass for the RoleType.T_Sheep role. It takes its level-scaled stats from
 * Data.self.PlayerPropertys and maps an aim direction to the animator's Direction integer while
 * rotating the fire point. On death it zeroes the saved HP, and it toggles both colliders with the
 * waiting state. GetAttackDirection aims at the auto-attack enemy when that enemy is not
 * invincible and is in camera view, and straight forward otherwise.
 */
using UnityEngine;

public class Driver : Player
{

    public Transform firePiont;

    protected override void Awake()
    {
        base.Awake();

        curType = RoleType.T_Sheep;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        shadowTF.gameObject.SetActive(true);
    }

    protected override void SetInitAttribute()
    {
        base.SetInitAttribute();

        // Stats grow at the WithLevel rates up to level 10 and at the WithLevel2 rates beyond it.
        // Example: BaseHp 100, HpAddWithLevel 10, HpAddWithLevel2 20 at level 12 gives 100 + 20*2
        // + 10*10 = 240.
        curLevel = GameDataSave.GetLevel(RoleType.T_Sheep, id);

        if (curLevel <= 10)
        {

            // Each property is cast to int before multiplying, so fractional bases and rates are
            // truncated.
            maxHp = (int)Data.self.PlayerPropertys[id].BaseHp + ((int)Data.self.PlayerPropertys[id].HpAddWithLevel) * curLevel;

            if (IsShiYong)
            {
                curHp = maxHp;
            }
            else
            {
                curHp = maxHp;
            }

            curAttackVal = (int)Data.self.PlayerPropertys[id].BaseDamage + ((int)Data.self.PlayerPropertys[id].DamageAddWithLevel) * curLevel;
        }
        else
        {
            maxHp = (int)Data.self.PlayerPropertys[id].BaseHp + ((int)Data.self.PlayerPropertys[id].HpAddWithLevel2) * (curLevel - 10) + ((int)Data.self.PlayerPropertys[id].HpAddWithLevel) * 10;

            if (IsShiYong)
            {
                curHp = maxHp;
            }
            else
            {
                curHp = maxHp;
            }

            curAttackVal = (int)Data.self.PlayerPropertys[id].BaseDamage + ((int)Data.self.PlayerPropertys[id].DamageAddWithLevel2) * (curLevel - 10) + ((int)Data.self.PlayerPropertys[id].DamageAddWithLevel) * 10;
        }

        maxAngry = (int)Data.self.PlayerPropertys[id].MaxAngry;
    }

    public override void GetAttackDirection()
    {
        if (autoAttackEnemy != null && !autoAttackEnemy.BeInvincible)//可自动攻击敌人 
        {
            if (CameraMgr.self.IsInCameraView(autoAttackEnemy.myTF.position.z))
            {
                Vector3 res = autoAttackEnemy.GetShootTarPos() - myTF.position;
                // Drops the sideways offset and uses the absolute forward distance, so the aim
                // stays in the vertical forward plane and never points backwards.
                res.x = 0;
                res.y = autoAttackEnemy.GetShootTarPos().y - myTF.position.y;
                res.z = Mathf.Abs(autoAttackEnemy.GetShootTarPos().z - myTF.position.z);
                SetGunRotation(res);
                return;
            }
        }
        SetGunRotation(Vector3.forward);
    }

    public override void Update()
    {
        base.Update();

    }

    public override void SetGunRotation(Vector3 direction)
    {
        
        // Buckets the angle from forward: under 15 degrees gives 0, under 45 gives 1, under 75
        // gives 2, and anything else gives 3. For example, 30 degrees gives 1.
        float res = Vector3.Angle(Vector3.forward, direction);

        if (res < 15)
        {
            myAnimator.SetInteger("Direction", 0);
        }
        else if (res < 45)
        {
            myAnimator.SetInteger("Direction", 1);
        }
        else if (res < 75)
        {
            myAnimator.SetInteger("Direction", 2);
        }
        else
        {
            myAnimator.SetInteger("Direction", 3);
        }

        if (firePiont)
        {
            firePiont.localRotation = Quaternion.LookRotation(direction);
        }
    }

    public override void SetDead()
    {
        base.SetDead();

        Data.self._savePlayers[id].Hp = 0;
    }

    public override void SetWaitSheep(bool isActive)
    {
        base.SetWaitSheep(isActive);//基础方法用于修改等待中的loudou对象

        thisCapsuleCollider.enabled = isActive;
        thisBoxCollider.enabled = isActive;
    }

    public void SetSheepActive()
    {
        sheep.enabled = true;
        this.enabled = false;
    }
}
