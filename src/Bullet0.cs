/*
 * Trigger-collider projectile that flies forward, works out its damage each time it starts, and
 * applies hits through Biont.SetReceiveAttack. Awake caches the transform, the collider and the
 * target layer. SetInit runs from Start and from later OnEnable calls; it rolls the damage,
 * schedules when the collider is switched on and off, and resets the timers. Update moves the
 * bullet, spaces out Loop-mode hits with a cooldown, and deactivates the bullet on timeout or on a
 * win. Once and Collider hits go through OnTriggerEnter, and Loop hits through OnTriggerStay, both
 * into SetTriggerOperate. The bullet only ever deactivates itself, so OnEnable re-initialises it
 * when it is reused.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Bullet0 : Bullet {
    public enum AttackMode
    { 
        Once,
        Loop,
        Collider,
    }
     public enum SceneAffectMode
    {
        Null,
        Destroy,
        Stay
    }

    BoxCollider myBoxCollider;

    /// <summary>
    /// When set, Update deactivates the object once Tool.time reaches the deadline that SetInit
    /// computes.
    /// </summary>
    [CNName("自动销毁")]
    public bool isAutoDestroy;
    [KV.VisibilityWithBool( "isAutoDestroy",true)]
    public float autoDestroyDelayTime;
    float curAutoDestroyDelayTime;

    [CNName("击中时震屏")]
    public bool isCameraShake;

    [KV.VisibilityWithBool("isCameraShake", true)]
    public ShakeType shakeType;

    public AudioClip bornAC;
    public AudioClip hitBiontAC;
    public GameObject hitBiontEffectObj;

    public int AttackBase;
    public int AttackAddWithlevel;

    public float MinDamagePercent;
    public float MaxDamagePercent;
    public HurtType hurtType;

    public float DebuffTm;
    public float DebuffTmAddWithLevel;
    /// <summary>
    /// Limits the camera shake to once per activation. OnEnable clears it again.
    /// </summary>
    bool haseShake;
    int attack;
    float debuffTm;

    [CNName("是否设置死亡引导线")]
    public bool isSetDeadLine;
    [CNName("是否可穿透敌人")]
    public bool isPenetrateTarget;
    [CNName("追踪 用于主角子弹")]
    public bool isTrackEnemy;

    public SceneAffectMode sceneAffectMode;

    public AttackMode attackMode;
    [KV.VisibilityWithEnum("attackMode", true, (int)AttackMode.Loop)]
    public float attackCd;
    public float triggerDelayTime;
    [KV.VisibilityWithEnum("attackMode", false, (int)AttackMode.Once)]
    public bool isAutoStopTrigger;
    [KV.VisibilityWithBoolAndEnum("isAutoStopTrigger", true,"attackMode",false,(int)AttackMode.Once)]
    public float autoStopTriggerTime;
    /// <summary>
    /// Tool.time at which the next Loop-mode hit may land.
    /// </summary>
    float curAttackCdTime;
    /// <summary>
    /// When true, OnTriggerStay deals no damage. In Loop mode Update recomputes it every frame.
    /// </summary>
    bool curIsPauseAttack;

    public float speed;
    float curSpeed;

    bool IsCriticl;

    public enum ForceType
    {
        RelativeWorld,
        RelativeSelf,
        RandomZ,
    }
    public ForceType forceType;
    public Vector3 forceV3;

    
    public GameObject destroyEffectObj;

    public bool beColliderGroundDestroy;

    bool isStarted;
    /// <summary>
    /// Editor-time setup. The collider is made a trigger, and a Rigidbody without gravity is added
    /// so that trigger events fire for a moving bullet.
    /// </summary>
    void Reset()
    {
        GetComponent <BoxCollider>().isTrigger = true;
        if (GetComponent<Rigidbody>()==null)
        {
            gameObject.AddComponent<Rigidbody>();
        }
        GetComponent<Rigidbody>().useGravity = false;
    }
    void Awake()
    {
        thisTF = transform;
      

        myBoxCollider = GetComponent<BoxCollider>();
        SetCheckTargetLayerMask();
    }

    void OnEnable()
    {
        haseShake = false;
        // On the first activation OnEnable runs before Start, so isStarted stops SetInit from
        // running twice. Later re-enables re-initialise the bullet here instead.
        if (isStarted)
        {
            SetInit();
        }
        // Aims a tracking player bullet at the auto-attack target, then puts the player's yaw in
        // place of its own. Only the pitch and roll from LookAt are kept.
        if (selfType == Bullet.SelfType.Player && isTrackEnemy)
        {
            if (Data.self.CurPlayer.autoAttackEnemy!=null)
            {
                transform.LookAt(Data.self.CurPlayer.autoAttackEnemy.GetShootTarPos());
                transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.eulerAngles.x, Data.self.CurPlayer.myTF.rotation.eulerAngles.y, transform.rotation.eulerAngles.z));
            }
            else
            {
                transform.rotation =  Quaternion.Euler(Data.self.CurPlayer.myTF.eulerAngles) ;
            }
        }
    }

	void Start () {
        isStarted = true;
        SetInit();
       
	}

    /// <summary>
    /// Example for a Player bullet: AttackBase 10, AttackAddWithlevel 2 and level 3 give att 16.
    /// With percents 0.8 and 1.5 the roll lies in 12.8..24 and is truncated to an int. Any result
    /// above 16 counts as critical.
    /// </summary>
    void SetInit()
    {
        if (bornAC!=null)
        {
            SoundEffectMgr.self.SetPlayEffectAC(bornAC);
        }

        if (selfType == SelfType.Player)
        {
            int att = AttackBase + AttackAddWithlevel * GameDataSave.GetLevel(RoleType.T_Car, Data.self.curPlayerI);

            attack = (int)Random.Range(att * (float)Data.self.PlayerPropertys[Data.self.curPlayerI].MinDamagePercent, att * (float)Data.self.PlayerPropertys[Data.self.curPlayerI].MaxDamagePercent);
            IsCriticl = attack > att;

            debuffTm = DebuffTm + DebuffTmAddWithLevel * GameDataSave.GetLevel(RoleType.T_Car, Data.self.curPlayerI);
        }
        else if (selfType == SelfType.Car)
        {
            // Car bullets use the same formula, but they index CarPropertys and the level lookup
            // by curCarI.
            int att = AttackBase + AttackAddWithlevel * GameDataSave.GetLevel(RoleType.T_Car, Data.self.curCarI);

            attack = (int)Random.Range(att * (float)Data.self.CarPropertys[Data.self.curCarI].MinDamagePercent, att * (float)Data.self.CarPropertys[Data.self.curCarI].MaxDamagePercent);
            IsCriticl = attack > att;

            debuffTm = DebuffTm + DebuffTmAddWithLevel * GameDataSave.GetLevel(RoleType.T_Car, Data.self.curCarI);
        }
        else if (selfType == SelfType.Enemy)
        {
            // Enemy damage scales with the chapter level. debuffTm is assigned here only for Stun
            // hurts.
            attack = AttackBase + AttackAddWithlevel * Data.self.GetChapterLv();

            if (hurtType == HurtType.Stun)
            {
                debuffTm = DebuffTm;
            }
        }

        // A zero delay is raised to 0.1 s, so the collider starts disabled. The field itself is
        // changed, so the raised value stays for every later reuse.
        if (triggerDelayTime==0)
        {
            triggerDelayTime += 0.1f;
        }

        if (triggerDelayTime>0)
        {
            myBoxCollider.enabled = false;
            // After the delay the collider is enabled. In Once mode it is disabled again 0.1 s
            // later, which gives a single short hit window.
            Tool.SetCoroutine(this, () =>
            {
                myBoxCollider.enabled = true;
                if (attackMode==AttackMode.Once)
                {
                    Tool.SetCoroutine(this, () => { myBoxCollider.enabled = false; }, 0.1f);
                }
            }, triggerDelayTime);
        }
        else
        {
            // Reached only with a negative delay. The collider is enabled at once and, in Once
            // mode, disabled by a zero-delay coroutine.
            myBoxCollider.enabled = true;
            if (attackMode == AttackMode.Once)
            {
                Tool.SetCoroutine(this, () => { myBoxCollider.enabled = false; }, 0f);
            }
        }

        if (isAutoStopTrigger)
        {
            // This is scheduled alongside the coroutines above. If autoStopTriggerTime is shorter
            // than triggerDelayTime, the delayed enable turns the collider back on after this
            // disable has run.
            Tool.SetCoroutine(this, () => { myBoxCollider.enabled = false; }, autoStopTriggerTime);
        }

        curAutoDestroyDelayTime = autoDestroyDelayTime + Tool.time;

        // Loop mode starts paused. The first Update lifts the pause as soon as curAttackCdTime is
        // at or below Tool.time.
        if (attackMode==AttackMode.Loop)
        {
            curIsPauseAttack = true;
        }
        else
        {
            curIsPauseAttack = false;
        }

        // Restores the speed in case a Stay scene hit set it to zero during an earlier activation.
        curSpeed = speed;
    }

	void Update () {
        if (curSpeed!=0)
        {
            thisTF.Translate(Vector3.forward * curSpeed * Tool.deltaTime);
        }

        // Loop mode allows hits on the frame the cooldown expires and then sets the next deadline;
        // every other frame stays paused. Example: with attackCd 0.5, damage windows open at most
        // once every 0.5 s.
        if (attackMode==AttackMode.Loop)
        {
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
            gameObject.SetActive(false);
        }
        // Enemy bullets are removed as soon as the win flag is set.
        if (Data.self.isGameWin && selfType == SelfType.Enemy)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loop-mode bullets deal damage only here, and only while the cooldown has lifted the pause.
    /// </summary>
    void OnTriggerStay(Collider other)
    { 
        if (attackMode!=AttackMode.Loop)
        {
            return;
        }

        if (curIsPauseAttack)
        {
            return;
        }
        SetTriggerOperate(other.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        // Ground contact is checked before the attack mode, so it ends the bullet in every mode,
        // with its effect and sound.
        if (beColliderGroundDestroy && other.gameObject.layer == Data.self.sceneLayer)
        {
            if (destroyEffectObj!=null)
            {
                Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position);
            }
            gameObject.SetActive(false);
            if (hitBiontAC!=null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
            }
            return;
        }

        // Loop mode deals its damage only through OnTriggerStay.
        if (attackMode == AttackMode.Loop)
        {
            return;
        }

        SetTriggerOperate(other.gameObject);
    }

    void SetTriggerOperate(GameObject other)
    {       
        // Enemy bullets can also hit objects on RabbitLayer as well as their target layer.
        if (other.layer == attackTargetLayer || (selfType == SelfType.Enemy &&  other.layer == Data.self.RabbitLayer))
        {
            if (other.GetComponent<Biont>() != null)
            {
                other.GetComponent<Biont>().SetReceiveAttack(attack, GetForceV3(), IsCriticl, hurtType,debuffTm,isSetDeadLine);
            }

            if (hitBiontAC!=null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
            }

            if (hitBiontEffectObj!=null)
            {
                Data.self.objectPool.SetSpawn(hitBiontEffectObj, other.transform.position);
            }

           

            // Without penetration the bullet deactivates on its first target hit. A penetrating
            // bullet keeps flying and can hit more targets.
            if (!isPenetrateTarget)
            {
                if (destroyEffectObj!=null)
                {
                    Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position);
                }
                gameObject.SetActive(false);
                
               
            }
            

        }
        else if (other.layer == Data.self.sceneLayer)
        {
            // Reached for scene contacts when beColliderGroundDestroy is off, or from Loop-mode
            // OnTriggerStay. Stay stops the bullet where it is, while Null leaves it moving.
            if (sceneAffectMode == SceneAffectMode.Destroy)
            {
                if (destroyEffectObj != null)
                {
                    Data.self.objectPool.SetSpawn(destroyEffectObj, thisTF.position);
                }
                gameObject.SetActive(false);
            }
            else if (sceneAffectMode == SceneAffectMode.Stay)
            {
               
                curSpeed = 0;
            }

            if (hitBiontAC != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
            }
        } 

        // Sits outside both branches, so any contact that reaches this point can trigger it, even
        // one on neither layer. haseShake still limits it to one shake per activation.
        if (isCameraShake && !haseShake)
        {
            haseShake = true;
            CameraMgr.self.shakeScreen(shakeType);
        }
    }

    /// <summary>
    /// Example: forceV3 (0,2,5) with RandomZ gives (0,2,z) with z anywhere in -5..5. RelativeSelf
    /// rotates the vector into the bullet's own facing.
    /// </summary>
    Vector3 GetForceV3()
    {
        switch (forceType)
        {
            case ForceType.RelativeWorld:
                return forceV3;
            case ForceType.RelativeSelf:
                return thisTF.TransformDirection(forceV3);
            case ForceType.RandomZ:
                return new Vector3(forceV3.x, forceV3.y, Random.Range(-forceV3.z, forceV3.z));
            default:
                return forceV3;
        }
    }
}
