/*
 * Drives one projectile fired for a rabbit. SetInit rolls its damage from the rabbit's level and
 * data tables, schedules when the BoxCollider trigger opens and closes, and sets the auto-destroy
 * deadline. Update moves the bullet, runs the Loop-mode cooldown gate and deactivates it on
 * timeout or game win. Both trigger callbacks lead into SetTriggerOperate, which damages
 * enemy-layer Bionts and then deactivates or halts the bullet. The bullet is only ever turned off
 * with SetActive(false), so enabling it again runs SetInit again.
 */
using UnityEngine;
using DG.Tweening;
using KV;

public class RabbitBullet_detail : Bullet {

    [CNName("所属兔子的ID", false)]
    public int RabbitId;

    BoxCollider myBoxCollider;

    [CNName("自动销毁", false)]
    public bool isAutoDestroy;
    [VisibilityWithBool("isAutoDestroy", true)]
    public float autoDestroyDelayTime;
    float curAutoDestroyDelayTime;

    [CNName("震屏", false)]
    public bool isCameraShake;
    [VisibilityWithBool("isCameraShake", true)]
    public ShakeType shakeType;

    public AudioClip bornAC;
    public AudioClip hitBiontAC;

    public GameObject hitBiontEffectObj;

    [CNName("伤害类型", false)]
    public HurtType hurtType;

    [CNName("debuff时间", false)]
    public float DebuffTm = 0;
    [CNName("debuff时间成长", false)]
    public float DebuffTmAddWithLevel = 0;

    bool haseShake=false;
    int attack;      
    float debuffTm;

    public bool isSetDeadLine;

    [CNName("穿透", false)]
    public bool isPenetrateTarget;

    [CNName("追踪", false)]
    public bool isTrackEnemy;

    public enum SceneAffectMode
    {
        Null,
        Destroy,
        Stay,
    }
    public SceneAffectMode sceneAffectMode;

    public enum AttackMode
    {
        Once,
        Loop,
        Collider
    }
    public AttackMode attackMode;
    [VisibilityWithEnum("attackMode", true, 1)]
    public float attackCd;
    public float triggerDelayTime;

    [VisibilityWithEnum("attackMode", false, 0)]
    public bool  isAutoStopTrigger;
    [VisibilityWithBoolAndEnum("isAutoStopTrigger",true,"attackMode",false,0)]
    public float autoStopTriggerTime;

    float curAttackCdTime;
    bool curIsPauseAttack;

    public float speed;
    float curSpeed;

    bool IsCriticl = false;
     

    public enum ForceType
    {
        RelativeWorld,
        RelativeSelf,
        RandomZ,
    }
    public ForceType forceType;
    public Vector3 forceV3;
     
    public GameObject destroyEffectObj;

    [CNName("落地销毁", false)]
    public bool beColliderGroundDestroy;


    bool isStarted;

    public RabiitBeatEnmeyData[] beatEnemyData;

    /// <summary>
    /// Editor setup: the collider becomes a trigger and a gravity-free Rigidbody is ensured,
    /// because Unity only reports trigger contacts when one of the colliders has a Rigidbody.
    /// </summary>
    private void Reset()
    {
        GetComponent<BoxCollider>().isTrigger = true;
        if (GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>();
        }
        GetComponent<Rigidbody>().useGravity = false;
    }

    void Awake()
    {
        thisTF = transform;
        myBoxCollider = GetComponent<BoxCollider>();

         attackTargetLayer = LayerMask.NameToLayer("Enemy");
    }

    void OnEnable ()
    {
        haseShake = false;
        // Unity calls OnEnable before Start, so the first activation initialises from Start and
        // later re-activations initialise here. haseShake is cleared on every activation, which
        // allows one camera shake each time.
        if (isStarted)
        {
            SetInit();
        }
        
    }
    void Start()
    {
        isStarted = true;
        SetInit();

    }

    void SetInit()
    {
        if (bornAC != null)
        {
            SoundEffectMgr.self.SetPlayEffectAC(bornAC);
        }

        int BaseDamage = (int)Data.self.RabbitPropertys[RabbitId].BaseDamage;
        int level = GameDataSave.GetRabbitLevel(RabbitId);
        int DamageAddWithLevel = (int)Data.self.CarPropertys[RabbitId].DamageAddWithLevel;
        int DamageAddWithLevel2 = (int)Data.self.CarPropertys[RabbitId].DamageAddWithLevel2;

        int damage = 0;
        if (level <= 10)
        {
            // Damage grows in two stages: DamageAddWithLevel per level up to level 10, then
            // DamageAddWithLevel2 for each later level. Example: base 100, add 5, add2 3 and level
            // 12 give 100 + 50 + 6 = 156.
            damage = BaseDamage + level * DamageAddWithLevel;
        }
        else
        {
            damage = BaseDamage + 10 * DamageAddWithLevel + (level - 10) * DamageAddWithLevel2;
        }

        // Picks a float between damage×MinDamagePercent and damage×MaxDamagePercent and truncates
        // it to int. With damage 156 and percents 0.9 and 1.2, the result is between 140 and 187.
        attack = (int)UnityEngine.Random.Range(damage * (float)Data.self.CarPropertys[RabbitId].MinDamagePercent, damage * (float)Data.self.CarPropertys[RabbitId].MaxDamagePercent);
        if (RabbitMgr.Instance.GetRateData(RabbitId) != null)
        {
            // The rate row is null while no rabbit of this id is counted, and in that case the
            // roll stays unscaled.
            attack = (int)(attack * RabbitMgr.Instance.GetRateData(RabbitId).attackRate);
        }
        // Critical means the final value ended above the unrolled damage, so either a high roll or
        // an attackRate above 1 can make a hit critical.
        IsCriticl = attack > damage;
        // debuffTm changes only for Stun and Forzen. Example: DebuffTm 2, growth 0.5 and player
        // level 4 give 4 seconds.
        if(hurtType== HurtType.Stun || hurtType == HurtType.Forzen)
            debuffTm = DebuffTm + DebuffTmAddWithLevel * Data.self.CurPlayer.curLevel;

        if (triggerDelayTime == 0)
        {
            // A zero delay becomes 0.1 s, and the field itself keeps that value. Only a negative
            // delay reaches the immediate branch below.
            triggerDelayTime += 0.1f;
        }
        if (triggerDelayTime > 0)
        {
            // The collider stays off for the delay and then opens. In Once mode it closes again
            // 0.1 s later, which gives one short hit window.
            myBoxCollider.enabled = false;
            Tool.SetCoroutine(this, () =>
            {
                myBoxCollider.enabled = true;

                //单次
                if (attackMode == AttackMode.Once)
                {
                    Tool.SetCoroutine(this, () =>
                    {
                        myBoxCollider.enabled = false;
                    }, 0.1f, false);
                }
            }, triggerDelayTime, false);

        }
        else
        {
            myBoxCollider.enabled = true;

            //单次
            if (attackMode == AttackMode.Once)
            {
                Tool.SetCoroutine(this, () =>
                {
                    myBoxCollider.enabled = false;
                }, 0f, false);
            }
        }

        if (isAutoStopTrigger)
        {
            // This close runs independently of the windows above, so whichever close fires first
            // ends contact.
            Tool.SetCoroutine(this, () =>
            {
                myBoxCollider.enabled = false;
            }, autoStopTriggerTime, false);
        }

        curAutoDestroyDelayTime = autoDestroyDelayTime + Tool.time;

         
        // Loop mode starts paused, so no stay-hit can land before Update first opens the gate.
        if (attackMode == AttackMode.Loop)
        {
            curIsPauseAttack = true;
        }
        else
        {
            curIsPauseAttack = false;
        }

        // curSpeed is the working copy. SceneAffectMode.Stay zeroes only curSpeed, and this line
        // restores it on the next activation.
        curSpeed = speed;
    }

     

    void Update()
    {
        if (curSpeed != 0)
        {
            thisTF.Translate(Vector3.forward * curSpeed * Tool.deltaTime);
        }
         
        if (attackMode == AttackMode.Loop)
        {
            // When attackCd has elapsed, the gate opens for one frame and the deadline is
            // re-armed. OnTriggerStay runs in physics steps, so damage lands in any step before
            // the next Update closes the gate again. With attackCd 0.5, an enemy standing in the
            // trigger is hit about twice a second.
            if (curAttackCdTime <= Tool.time)
            {
                curAttackCdTime = attackCd + Tool.time;
                curIsPauseAttack = false;
            }
            else
            {
                curIsPauseAttack = true;
            }
        }
        if (isAutoDestroy && curAutoDestroyDelayTime <= Tool.time)
        {
            if (destroyEffectObj != null)
                Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity);
            gameObject.SetActive(false);
        }

        //游戏胜利子弹消失
        if (Data.self.isGameWin && selfType == SelfType.Enemy) { gameObject.SetActive(false); }

    }

    void OnTriggerStay(Collider other)
    {
        if (attackMode != AttackMode.Loop || curIsPauseAttack) { return; }
        SetTriggerOperate(other.gameObject);

    }

    void OnTriggerEnter(Collider other)
    {
        //特例
        if (beColliderGroundDestroy && other.gameObject.layer == Data.self.sceneLayer)
        {
                // Ground contact with beColliderGroundDestroy set ends the bullet here and
                // returns. sceneAffectMode and the camera shake are then skipped.
                if (destroyEffectObj != null)
                    Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity);

                gameObject.SetActive(false);

            if (hitBiontAC != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
            }


            return;
        }


        // In Loop mode damage comes only through OnTriggerStay; the Once and Collider modes hit on
        // entry.
        if (attackMode == AttackMode.Loop) { return; }
         
        SetTriggerOperate(other.gameObject);

    }

    void SetTriggerOperate(GameObject other)
    {
        // On enemy-layer contact, the hit sound, hit effect and spending of a non-penetrating
        // bullet happen even when the object has no Biont.
        if (other.layer == attackTargetLayer)
        {
            if (other.GetComponent<Biont>() != null)
            {
                Biont enemy = other.GetComponent<Biont>();


                bool trigger = false;
                // The first beatEnemyData entry whose enemyType matches replaces the normal hit.
                // It scales damage by enemyDamageAdd, uses its own hurt type and debuff time, and
                // is never critical. Example: attack 150 with enemyDamageAdd 1.5 deals 225.
                for (int i = 0; i < beatEnemyData.Length; i++)
                {
                    if (enemy.biontType == beatEnemyData[i].enemyType)
                    {
                        enemy.SetReceiveAttack((int)(attack * beatEnemyData[i].enemyDamageAdd), GetForceV3(), false, beatEnemyData[i].enemyHurtType, beatEnemyData[i].enemyDebuffTime,false);
                        trigger = true;
                        break;
                    }
                }
                if (!trigger)
                {
                    enemy.SetReceiveAttack(attack, GetForceV3(), IsCriticl, hurtType, debuffTm, isSetDeadLine);
                }



            }
            if (hitBiontAC != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
            }
            if (hitBiontEffectObj != null)
            {
                Data.self.objectPool.SetSpawn(hitBiontEffectObj, other.transform.position, Quaternion.identity);
            }
            // A non-penetrating bullet is spent after its first enemy-layer contact.
            if (!isPenetrateTarget)
            {
                if (destroyEffectObj != null)
                    Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity);
                gameObject.SetActive(false);
            }
        }
        else if (other.layer == Data.self.sceneLayer)
        {
            // On scene contact, Destroy deactivates the bullet and Stay halts it while its trigger
            // remains live. Null plays only the sound.
            if (sceneAffectMode != SceneAffectMode.Null)
            {
                if (sceneAffectMode == SceneAffectMode.Destroy)
                {
                    if (destroyEffectObj != null)
                        Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position, Quaternion.identity);
                    gameObject.SetActive(false);
                }
                else if (sceneAffectMode == SceneAffectMode.Stay)
                {
                    curSpeed = 0;
                }
            }

            if (hitBiontAC != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
            }
        }

        // Any contact that reaches this point can shake the camera, whatever its layer, but at
        // most once per activation.
        if (isCameraShake && !haseShake)
        {
            haseShake = true;
            CameraMgr.self.shakeScreen(shakeType);
        }
    }



    /// <summary>
    /// RelativeSelf rotates forceV3 by the bullet's orientation. RandomZ keeps x and y and picks z
    /// in [-z, +z], so (0, 2, 3) may give (0, 2, -1.7).
    /// </summary>
    Vector3 GetForceV3()
    {
        switch (forceType)
        {
            case ForceType.RelativeSelf:
                return thisTF.TransformDirection(forceV3);
            case ForceType.RandomZ:
                return new Vector3(  forceV3.x,forceV3.y,UnityEngine.Random.Range(-forceV3.z,forceV3.z));
            default:
                return forceV3;
        }
    }

    public void SetRabbit(RabbitBase rb)
    {
        // LookAt aims the bullet at the shoot target, then its yaw is replaced with the rabbit's
        // own yaw. The bullet therefore keeps the rabbit's heading and only tilts up or down.
        if (rb.curAttackEnemy != null && isTrackEnemy)
        {
            transform.LookAt(rb.curAttackEnemy.GetShootTarPos());

            transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.eulerAngles.x,rb.myTF.rotation.eulerAngles.y,transform.rotation.eulerAngles.z));
        }
    }
}
