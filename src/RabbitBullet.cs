/*
 * A rabbit's projectile: it flies straight along its own forward axis and, each frame, tests
 * itself against the firing rabbit's current target, read live. On a hit it spawns an effect,
 * deals damage with an optional per-enemy-type override, adds anger to the rabbit and returns to
 * the pool. It only ever tests that one target, so if the rabbit switches targets the bullet
 * hit-tests the new one.
 */
using UnityEngine;
using System;

public class RabbitBullet : MonoBehaviour {

    public float attackspeed;
    // 伤害值
    private int hurtVal;

    private Transform thisTF;
    public GameObject bulleteffect;

    /// <summary>
    /// debuff类型
    /// </summary>
    public HurtType hurtt;
    /// <summary>
    /// debuff时间
    /// </summary>
    public float hurtDebuffTime;

    // 攻击的兔子或者小狼
    private RabbitBase curRabbit;

    // 在不同怪物类型伤害多少
    public RabiitBeatEnmeyData[] beatEnemyData;

    private void Awake() {
        thisTF = transform;
    }

    private void OnEnable()
    {
        // Cleared on each enable so a reused bullet does no hit checks until SetDir names its
        // rabbit.
        curRabbit = null;
    }

    /// <summary>
    /// 方向朝向目标位置发射角色
    /// </summary>
    /// <param name="shootPos">Shoot position.</param>
    public void SetDir(Vector3 shootPos,RabbitBase rb)
    {
        curRabbit = rb;
        // Damage is fixed when the bullet is fired, so later level changes do not affect bullets
        // already in flight.
        hurtVal = rb.GetDamage();
    }

	void Update() {
        // Translate works in local space, so the bullet travels along its own facing.
        transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
        CheckAttack();
	}

    void CheckAttack() {
        if (curRabbit && curRabbit.curAttackEnemy) {
            Biont tfobj = curRabbit.curAttackEnemy;
            if(tfobj == null) {
                return;
            }
            Vector3 tarpPos = tfobj.GetShootTarPos();
            // A zero shoot position means there is no valid aim point, so no hit is tested.
            if (tarpPos == Vector3.zero) {
                return;
            }
			// x is ignored; a hit needs z and y both within the target's collider radius. With
			// radius 0.5, a dz of 0.3 and a dy of 0.4 hit.
			if (Mathf.Abs(thisTF.position.z - tarpPos.z) <= (tfobj.GetCapsuleCollider().radius)) {
				if (Mathf.Abs(thisTF.position.y-tarpPos.y) <= (tfobj.GetCapsuleCollider().radius) ) {
					AddBulletEffect(tfobj);
					// The field itself is overwritten, so it stays Red when this instance is
					// reused.
					if (hurtt == HurtType.Null) {
						hurtt = HurtType.Red;
					}
                    // 怪物类型攻击加成伤害
                    bool hurt = false;
                    // The first entry matching the target's type replaces the multiplier, hurt
                    // type and debuff time; otherwise the bullet's own values apply.
                    for (int i = 0; i < beatEnemyData.Length; i++) {
                        if (tfobj.biontType == beatEnemyData[i].enemyType) {
                            tfobj.SetReceiveAttack((int)(hurtVal * beatEnemyData[i].enemyDamageAdd),Vector3.zero,false, beatEnemyData[i].enemyHurtType, beatEnemyData[i].enemyDebuffTime);
                            hurt = true;
                            break;
                        }
                    }
                    if (!hurt) {
                        tfobj.SetReceiveAttack(hurtVal, Vector3.zero,false, hurtt, hurtDebuffTime);
                    }
                    curRabbit.AddAnger();
					Pool.SetRecycleOrDestroy(gameObject);
                }
            }
          
        }
    }

    private void AddBulletEffect(Biont tfobj) {
        if (!tfobj) return;
        Vector3 tarpPos = tfobj.GetShootTarPos();
        if (tarpPos == Vector3.zero) {
            return;
        }
        if (bulleteffect) {
            GameObject go = Data.self.objectPool.SetSpawn(bulleteffect, tarpPos,Quaternion.identity,null,true);
            if (go) go.SetActive(true);
        }
    }
}

/// <summary>
/// A per-enemy-type override used by RabbitBullet on a hit.
/// </summary>
[Serializable]
public class RabiitBeatEnmeyData
{
    [CNName("怪物加成类型选择")]
    public BiontType enemyType;
    [CNName("怪物伤害增加比率")]
    public float enemyDamageAdd;
    [CNName("debuff时间")]
    public float enemyDebuffTime;
    [CNName("怪物伤害类型")]
    public HurtType enemyHurtType = HurtType.Red;
}
