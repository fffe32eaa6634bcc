/*
 * Runs one enemy through its lifecycle: it is pooled, reset and registered when enabled, steered
 * through animator-driven states, hit by attacks and debuffs, and removed when disabled. OnEnable
 * rebuilds HP from the chapter level and picks a target and a free attack distance. It also joins
 * the shared sky or ground list in Data.self. Every state change goes through SetState, which
 * filters it, and then SetAnimParam, which writes animator integers. Damage enters through
 * SetReceiveAttack, which may start a timed debuff that updateBuff ends through FinishBuff. Death
 * goes through GoToDead, or BubbleDead when the enemy is inside a bubble. OnDisable undoes the
 * list and counter bookkeeping.
 */
using DG.Tweening;
using KV;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//关卡设置的怪物类型
public enum EnemyType
{
    boss,
    物理怪,
    空中怪,
}

public class Enemy : Biont
{
  
    public EnemyType enemyType;

    //怪物状态类型
    public enum StateEnum
    {
        /// <summary>
        /// The ordinal of each member is written to the animator integer StateI, so the order here
        /// fixes the numbers the animator expects: Non is 0, Idle 1, Walk 2, Attack 3. Inserting or
        /// reordering members shifts every later value.
        /// </summary>
        Non,
        Idle,
        Walk,
        Attack,
        Skill,
        Special,
        Down,
        Up,
        Dizzy,
        FlyAway,
        Hurt,
        Dead,

        Enter,
        LandUp,

        Born,

        FlyDown,
        Land,
        ShieldMove,
        ShieldIdle,
        ShieldBreak,

        ShieldDoublt,

        MoveAttack,

        Laugh,

        Explode,

        Dash,

        Roar,
        Provocation,

        DownPre,

        ShowRobotPre,

        Adsorption,
        BubbleControl,
        BubbleDown,

        ComeIdle,

        MoveToAttack,

        Back,

        Combo,

        YunOnGround,

        JingBao,
        
    }
    /// <summary>
    /// One step of the death sequence played by StartDead: an effect to spawn, an optional sound
    /// and camera shake, and EffectCD seconds to wait before the next step.
    /// </summary>
    [System.Serializable]
    public class DeadClass
    {
        public GameObject EffectObj;
        public AudioClip effectAC;
        public float EffectCD;
        public Transform effectPointTF;
        public bool isShakeCamera;
    }
    public Enemy.DeadClass[] _Dead;


    public AddRewardObj addRewardObj;

    public ShowHpBar myShowHpBar;

    public GameObject[] objInBodys;

    public bool isFlyEnmey;

    [CNName("小怪基础数据配置")]
    public AttributeDataConfig attributeDataConf;
    public Transform DizzyEffect;

    public AudioClip DeadAudioClip;

    public StateEnum curStateType;

    public float MoveSpeed;
    public int canAttackDisMin;
    public int canAttackDisMax;
    public float canAttackDis;

    /// <summary>
    /// 技能CD
    /// </summary>
    [System.NonSerialized]
    public float attackCD;

    public int addforce;


    public Transform shoottarpos;

    /// <summary>
    /// 身体半径
    /// </summary>
    [System.NonSerialized]
    public float bodyRadius;//身体半径，用于控制距离
    [System.NonSerialized]
    public Rigidbody myRigidbody;
    [System.NonSerialized]
    protected Vector3 capsuleColliderCenterV3;

    protected float aniSpeed;

    protected float buffTime;
    protected float buffStartTime;
    protected bool isBuffing;

    public TurnRed turnRed;

    public SetFrozen frozen;
    [System.NonSerialized]
    public SkinnedMeshRenderer bodyskin;

    bool isFaceRight;

    protected bool isStandBy;

    public AnimatorEvent hurtEvent;

    [System.NonSerialized]
    public Vector3 bornPoint;

    [CNName("宽度")]
    public float bodyWidth;

    public NormalSkill[] attacks;

    [System.NonSerialized]
    public int curWalkI;

    [System.NonSerialized]
    public int curAttackI;

    [System.NonSerialized]
    public Vector3 initScale;

    [System.NonSerialized]
    public bool isMonster7;

    [System.NonSerialized]
    public Vector3 initAngle;

    [System.NonSerialized]
    public BoxCollider thisBoxCollider;
    [System.NonSerialized]
    public int curDeadI;



    [VisibilityWithEnum("biontType", true, 4)]
    public float specialMoveSpeed;

    public Vector3 initAnimatorAngle;

    [System.NonSerialized]
    public int comeIdleI;

    [System.NonSerialized]
    public Tween moveTween;

    [System.NonSerialized]
    public Quaternion lookQua;

    /// <summary>
    /// Maps each candidate attack distance to the number of same-type enemies already using it, so
    /// new enemies spread out instead of stacking at one range.
    /// </summary>
    Dictionary<int, int> attackDiss;

    public AudioClip comeAC;

    public float detectionRadius = 50f; // 检测范围半径
    /// <summary>
    /// Step between candidate attack distances in InitAttackDiss; it must be positive or that loop
    /// never ends.
    /// </summary>
    public int space = 1; // 分段距离

    List<Enemy> sameTypeEnmey = new List<Enemy>();

    protected bool isJiansuUI;

    protected int burnDamage;

    private Coroutine burnCoroutine;

    void Awake()
    {
        // Caches components and the animator's rest pose once per instance, because pooled enemies
        // are re-enabled many times and OnEnable restores from these values.
        myAnimator = GetComponentInChildren<Animator>();
        initAnimatorAngle = myAnimator.transform.localEulerAngles;
        myTF = transform;

        initScale = myAnimator.transform.localScale;

        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        thisBoxCollider = GetComponent<BoxCollider>();

        // Both derived values use the root scale at Awake time; OnEnable later forces the root
        // scale to one, so they are not recomputed from it.
        bodyRadius = thisCapsuleCollider.radius * myTF.localScale.x;

        myRigidbody = GetComponent<Rigidbody>();

        capsuleColliderCenterV3 = thisCapsuleCollider.center * Mathf.Abs(myTF.localScale.x);

        myTFWidth = bodyWidth;

        aniSpeed = myAnimator.speed;

        isMonster7 = false;
        initAngle = myAnimator.transform.localEulerAngles;

        InitAttackDiss();

        SubAwake();
    }

    protected virtual void SubAwake() { }


    public bool IsFaceRight
    {
        get
        {
            isFaceRight = Vector3.Dot(myTF.forward, Vector3.forward) > 0;
            return isFaceRight;
        }
    }


    void OnEnable()
    {
        // During pool pre-spawning, objects are toggled without being real enemies, so all reset
        // and registration work is skipped.
        if (Data.self.objectPool == null || Data.self.objectPool.isPreSpawn)
            return;

        // HP comes from the config for the current chapter level, so the same prefab gets tougher
        // in later chapters.
        maxHp = attributeDataConf.GetHp(Data.self.GetChapterLv());
        curHp = maxHp;

        bornPoint = myTF.position;
        // Lifts the enemy half a unit above the spawn point.
        myTF.position = bornPoint + new Vector3(0, 0.5f, 0);

        myRigidbody.isKinematic = false;


        if (thisBoxCollider != null)
        {
            thisBoxCollider.enabled = true;
        }
        thisCapsuleCollider.enabled = true;

        myAnimator.transform.localEulerAngles = initAngle;

        // The target must be chosen before the facing below, because the rotation is computed from
        // moveTargetObj's z.
        SetAttackTarget();

        sameTypeEnmey = new List<Enemy>();

        SetAttackDis();

        if (isBoss)
        {
            myTF.rotation = Quaternion.LookRotation(Vector3.back);
        }
        else if (moveTargetObj)
        {
            // Only the z component is kept, so the enemy faces straight along +z or -z toward the
            // target and never turns sideways.
            myTF.rotation = Quaternion.LookRotation(new Vector3(0, 0, moveTargetObj.myTF.position.z - myTF.position.z));
        }
        // Facing -z is shown by mirroring the animator child: a negated x scale normally, or a
        // negated y angle when isMonster7 is set.
        if (!IsFaceRight)
        {
            if (isMonster7 == true)
            {
                myAnimator.transform.localEulerAngles = new Vector3(initAngle.x, -initAngle.y, initAngle.z);
            }
            else
            {
                myAnimator.transform.localScale = new Vector3(-initScale.x, initScale.y, initScale.z);
            }

        }
        else
        {
            if (isMonster7 == true)
            {
                myAnimator.transform.localEulerAngles = new Vector3(initAngle.x, initAngle.y, initAngle.z);
            }
            else
            {
                myAnimator.transform.localScale = new Vector3(initScale.x, initScale.y, initScale.z);
            }

        }

        isDead = false;
        BeTrackered = false;
        isHaveDeadLine = false;

        FinishBuff();
        burnCoroutine = null;

        if (turnRed != null)
            turnRed.SetTurnInit();

        if (frozen != null)
        {
            frozen.SetTurnInit();
        }
        if (!Data.self.isDirectStart)
            myShowHpBar.OnInit(this, maxHp);

        for (int i = 0; i < objInBodys.Length; i++)
        {
            if (objInBodys[i])
                objInBodys[i].SetActive(false);
        }

        // Walk variant 5 on this type is what CheckLYBComboPDG looks for when pairing it with
        // another enemy for a combo.
        if (biontType == BiontType.平底锅狼)
        {
            curWalkI = 5;
        }
        else
        {
            curWalkI = 0;
        }
        if (shadowTF)
        {
            shadowTF.gameObject.SetActive(true);
        }

        SubOnEnable();


        // The Contains check stops a second registration, and the shared attacker count is only
        // raised for non-bosses when the enemy is first added to its list.
        if (isFlyEnmey)
        {
            if (!Data.self.curSkyEnemyBionts.Contains(this))
            {
                if (!isBoss)
                {
                    Data.self.curAttakEnemyNum++;
                }

                Data.self.curSkyEnemyBionts.Add(this);
            }

        }
        else
        {
            if (!Data.self.curGroundEnemyBionts.Contains(this))
            {
                Data.self.curGroundEnemyBionts.Add(this);
                {
                    if (!isBoss)
                    {
                        Data.self.curAttakEnemyNum++;
                    }
                }
            }
        }

        GetAttackI();

        myTF.localScale = Vector3.one;

        inBubble = false;

        if (bubble)
        {
            bubble.SetActive(false);
        }

        if (comeAC)
        {
            SoundEffectMgr.self.SetPlayEffectAC(comeAC);
        }



    }
    protected virtual void SubOnEnable() { }

    public void SpawnInit(bool isComeIdle = false, IdleType idleType = IdleType.Idle0)
    {
        // An enemy that comes in through ComeIdle starts with isAwake false, and SetReceiveAttack,
        // bubbling and adsorption all ignore it until something sets isAwake again.
        isAwake = !isComeIdle;
        if (isComeIdle)
        {
            comeIdleI = (int)idleType;
            SetState(StateEnum.ComeIdle);
        }
        else
        {
            SetComeState();
        }
    }

    public virtual void SetComeState()
    {
        // Plays Idle from its start directly, skipping SetState's filters and the StateI
        // parameter; only curStateType is updated.
        myAnimator.Play("Idle", -1, 0);
        curStateType = StateEnum.Idle;
    }

    void OnDisable()
    {
        if (Data.self.objectPool == null || Data.self.objectPool.isPreSpawn)
            return;

        // Marks the enemy dead so attacks and state changes stop reaching it while it sits in the
        // pool.
        isDead = true;
        if (shadowTF)
        {
            shadowTF.gameObject.SetActive(false);
        }


        if (DizzyEffect)
            DizzyEffect.gameObject.SetActive(false);

        if (!Data.self.isDirectStart)
            myShowHpBar.SetDispose();

        // Non-bosses are always subtracted here, whereas OnEnable adds only on first registration.
        if (!isBoss)
            Data.self.curAttakEnemyNum -= 1;

        if (isFlyEnmey)
        {
            Data.self.curSkyEnemyBionts.Remove(this);

        }
        else
        {
            Data.self.curGroundEnemyBionts.Remove(this);

        }
        if (parentCreate)
        {
            parentCreate.RemoveBiontCreated(this);
        }

        if (enemyType != EnemyType.boss)
        {
            ChapterMgr.self.SetEnemyComboNum();
        }
        SubDisable();

        // The tween is killed so it cannot keep moving a pooled, inactive transform.
        if (moveTween != null)
        {
            moveTween.Kill();
            moveTween = null;
        }
    }

    protected virtual void SubDisable() { }
    void Update()
    {
        if (!isDead && Data.self.CurPlayer)
        {
            if (!Data.self.isAttackMode || ChapterMgr.self.CurEnemyCreatType != EnemyCreatType.Wonderful)
            {
                // Outside the attack mode with the Wonderful creation type, a non-boss that is
                // behind the player in z and off camera is recycled straight away.
                if (myTF.position.z < Data.self.CurPlayer.myTF.position.z && !GetBeInCamera() && !isBoss)
                {
                    this.gameObject.SetActive(false);
                }
            }


        }

        if (Data.self.isGameWin)
        {
            gameObject.SetActive(false);

        }



        // Cached every frame for GetIsCanUpdate, which compares the playing state's name.
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);

        if (myTF)
            bodyCenterV3 = myTF.position + capsuleColliderCenterV3;

        // A non-boss that falls more than 20 units below the player, for example off a ledge, is
        // killed.
        if (Data.self.CurPlayer != null)
            if (myTF.position.y < Data.self.CurPlayer.myTF.position.y - 20 && !isBoss)
            {
                GoToDead();
            }

        updateBloodBar();
        updateBuff();

        TurnBody();

        SubUpdate();
    }
    protected virtual void SubUpdate() { }

    protected void SetSpawnCoin()
    {
        addRewardObj.SetAddRewardObj(myTF);
    }

    public void SetTurnRed()
    {
        if (turnRed != null)
            turnRed.SetTurnRed();

    }
    public void SetTurnFrozen()
    {
        if (frozen != null)
        {
            frozen.SetTurnFrozen();
        }
       
    }

    protected virtual void setDead() { }

    public void ShowDead()
    {
        StartCoroutine(StartDead());
    }

    protected virtual IEnumerator StartDead()
    {
        // Each step spawns its effect at its own point, or at the body center when no point is
        // set, then waits that step's EffectCD before the next one.
        for (int i = 0; i < _Dead.Length; i++)
        {
            Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF == null ? bodyCenterV3 : _Dead[i].effectPointTF.position, Quaternion.identity, null, true);

            if (_Dead[i].effectAC != null)
                SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);

            if (_Dead[i].isShakeCamera)
            {
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);
            }

            yield return new WaitForSeconds(_Dead[i].EffectCD);
        }
        // When a dead line was spawned, that object takes over the body, so the enemy is not
        // deactivated here.
        if (!isHaveDeadLine)
        {
            this.gameObject.SetActive(false);
        }
    }

    [System.NonSerialized]
    public bool isHaveDeadLine;

    public void SetState(StateEnum state)
    {
        // Dead is the only state allowed once isDead is set, which is what lets GoToDead set
        // isDead first and still play the death.
        if (isDead && state != StateEnum.Dead) return;
        switch (curStateType)
        {
            case StateEnum.Dizzy:
                // While dizzy, only Dead, another Dizzy or Idle get through; Idle is what
                // FinishBuff sends when the stun ends.
                if (state != StateEnum.Dead && state != StateEnum.Dizzy && state != StateEnum.Idle)
                {
                    return;
                }
                break;

            case StateEnum.Attack:
                // Leaving Attack rolls the next attack index and its cooldown.
                GetAttackI();
                break;
        }

        // A stun, freeze or immobilize sets isStandBy, and then only Dead can interrupt.
        if (isStandBy && state != StateEnum.Dead)
            return;

        SetAnimParam(state);
    }

    public void SetAnimParam(StateEnum stateEnum)
    {
        switch (stateEnum)
        {
            case StateEnum.Dead:
                // Clears standby so the dying enemy is not held by a debuff.
                if (isStandBy)
                    isStandBy = false;

                if (!Data.self.isDirectStart)
                    myShowHpBar.SetDispose();



                SetSpawnCoin();

                if (shadowTF)
                {
                    shadowTF.gameObject.SetActive(false);
                }

                if (isHaveDeadLine)
                {
                    // Random.Range with int arguments excludes the upper bound, so any of the
                    // deadLines prefabs can be chosen.
                    int dealineI = UnityEngine.Random.Range(0, Data.self.deadLines.Length);
                    GameObject dealineObj = Data.self.objectPool.SetSpawn(Data.self.deadLines[dealineI], myTF.position, Quaternion.identity);

                    dealineObj.GetComponent<DeadLine>().SetDeadMove(this);
                }
                if (DeadAudioClip)
                    SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);

                // curDeadI is 1 for a dead-line death and 0 otherwise, as set in GoToDead.
                myAnimator.SetInteger("DeadI", curDeadI);
                break;
          
            case StateEnum.Attack:
                myAnimator.SetInteger("AttackI", curAttackI);
                // Sub-step parameters are reset to 0 so each new attack or walk starts at its
                // first step.
                myAnimator.SetInteger("AttackStepI", 0);


                break;

            case StateEnum.ComeIdle:
                    myAnimator.SetInteger("IdleI", comeIdleI);
                break;
            case StateEnum.Walk:
                myAnimator.SetInteger("WalkI", curWalkI);
                myAnimator.SetInteger("WalkStepI", 0);

                break;
        }

        myAnimator.SetInteger("StateI", (int)stateEnum);

        curStateType = stateEnum;
    }

    protected void updateBuff()
    {

        if (isBuffing)
        {
            // A timed debuff ends once the time since it started reaches buffTime; for example, a
            // stun applied at 10.0 with a duration of 2 ends on the first frame at or after 12.0.
            if ((Time.time - buffStartTime) >= buffTime)
            {
                FinishBuff();
            }
        }

        // The cooldown keeps falling while it is zero or more, so it stops just below zero.
        if (attackCD >= 0)
        {
            attackCD -= Tool.deltaTime;
        }
    }

    protected void FinishBuff()
    {
        isStandBy = false;
        isBuffing = false;
        buffStartTime = 0;
        // Only a living dizzy enemy is returned to Idle and has its stars hidden.
        if (!isDead && curStateType == StateEnum.Dizzy)
        {
            SetState(StateEnum.Idle);
            if (DizzyEffect)
                DizzyEffect.gameObject.SetActive(false);
        }

        if(curDebuffType == HurtType.Forzen && frozen != null)
        {
            frozen.SetTurnInit();
        }
        // Undoes the slow-down: MoveSpeed was halved when it started, so doubling restores it, for
        // example 4 to 2 and back to 4.
        if( curDebuffType == HurtType.SlowDown)
        {
            myAnimator.speed = aniSpeed;
            MoveSpeed *= 2;
        }
        if(curDebuffType == HurtType.Burn)
        {
            StopCoroutine(Burn());
        }
        // Re-enables the animator that freeze and immobilize turned off, whatever the debuff was.
        myAnimator.enabled = true;
        curDebuffType = HurtType.NON;
    }
    protected void updateBloodBar()
    {
        if (!Data.self.isDirectStart)
            myShowHpBar.UpdateBloodBar();

    }

    protected virtual void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
    {
        // No new effect is applied while being lifted, pulled by a tornado or held in a bubble, or
        // while any debuff is active.
        if (curStateType == StateEnum.Up
            || curStateType == StateEnum.Adsorption
            || curDebuffType != HurtType.NON
            || curStateType == StateEnum.BubbleControl) return;

        switch (hurtType)
        {
            case HurtType.Red:
                SetTurnRed();
                break;
            case HurtType.HardHurt:
                SetState(StateEnum.Hurt);

                break;
            case HurtType.Stun:
                // Stun, freeze and immobilize share a pattern: store duration and start time for
                // updateBuff, set isBuffing, lock the enemy with isStandBy, and record the debuff
                // type so FinishBuff knows what to undo.
                if (!isStandBy || curDebuffType == hurtType)
                {
                    SetState(StateEnum.Dizzy);
                    buffTime = debuffTm;
                    buffStartTime = Time.time;

                    isBuffing = true;

                    isStandBy = true;

                    curDebuffType = hurtType;
                    if (DizzyEffect)
                        DizzyEffect.gameObject.SetActive(true);
                    UIDebuff.SetUIDebuff(myTF, UIDebuff.DebuffType.眩晕, 0);
                }
                break;
            case HurtType.Forzen:

                if (!isStandBy || curDebuffType == hurtType)
                {
                    buffTime = debuffTm;
                    buffStartTime = Time.time;

                    isBuffing = true;

                    isStandBy = true;
                    curDebuffType = hurtType;

                    // Freezing turns off the animator so the pose stays fixed until FinishBuff
                    // turns it back on.
                    myAnimator.enabled = false;
                    SetTurnFrozen();
                    UIDebuff.SetUIDebuff(myTF, UIDebuff.DebuffType.冰冻, 0);
                }

                break;

            case HurtType.Immobilize:
                if (!isStandBy || curDebuffType == hurtType)
                {

                    buffTime = debuffTm;
                    buffStartTime = Time.time;

                    isBuffing = true;

                    isStandBy = true;
                    curDebuffType = hurtType;

                    myAnimator.enabled = false;
                }
                break;
            case HurtType.Down:
                if (curStateType != StateEnum.Down && !isStandBy)
                {
                    UIDebuff.SetUIDebuff(myTF, UIDebuff.DebuffType.击倒, 0);
                    SetState(StateEnum.Down);
                }
                break;
            case HurtType.FlyAway:
                if (curStateType != StateEnum.FlyAway && !isStandBy)
                {
                    UIDebuff.SetUIDebuff(myTF, UIDebuff.DebuffType.击飞, 0);
                    SetState(StateEnum.FlyAway);
                    // Knocks the body along z away from its facing: +z when facing -z, otherwise
                    // -z. The impulse is 10 times addforce, for example 30 when addforce is 3.
                    if (!IsFaceRight)
                    {
                        myRigidbody.AddForce(10 * addforce * Vector3.forward,ForceMode.Impulse);
                    }
                    else
                    {
                        myRigidbody.AddForce(10 * addforce * Vector3.back, ForceMode.Impulse);
                    }
                }
                break;

            case HurtType.SlowDown:


                myAnimator.speed = 0.5f;
                MoveSpeed *= 0.5f;
                buffTime = debuffTm;
                buffStartTime = Time.time;

                isBuffing = true;

                curDebuffType = hurtType;
                // isJiansuUI stops the slow-down popup from being shown again until the callback
                // given to Tool.SetCoroutine clears it.
                if (!isJiansuUI)
                {
                    UIDebuff.SetUIDebuff(myTF, UIDebuff.DebuffType.减速, 0);
                    isJiansuUI = true;
                    Tool.SetCoroutine(this,()=> { isJiansuUI = false; },2);
                }

                break;
            case HurtType.Burn:
                // Burn sets the timer but not curDebuffType, and it starts a tick coroutine only
                // when none is already running.
                isBuffing = true;
                buffTime = debuffTm;
                buffStartTime = Time.time;
                if (burnCoroutine == null)
                    burnCoroutine = StartCoroutine(Burn());
                SetTurnRed();
                break;
        }
    }

    protected virtual bool IsCanReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0)
    {
        return true;
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        // Only attack, force and isCrit are passed, so an override sees the default hurtType and
        // debuffTm.
        if (!IsCanReceiveAttack(attack, force, isCrit))
        {
            return;
        }

        // Attacks of 9999 or more bypass the on-camera check and show no damage number; all hits
        // are ignored while dead, invincible, falling from a bubble or not yet awake.
        if (isDead || (!GetBeInCamera() && attack < 9999) || BeInvincible  || curStateType == StateEnum.BubbleDown || !isAwake)
        { return; }


        if (attack < 9999)
        {
            float jiange_x = 2;
            float jiange_z = 2;
            // The damage number is placed at the body center, jittered by up to 2 units in y and
            // z, plus the local offset of shoottarpos.
            Vector3 pos = new Vector3(bodyCenterV3.x, bodyCenterV3.y + UnityEngine.Random.Range(-jiange_x, jiange_x), bodyCenterV3.z + UnityEngine.Random.Range(-jiange_z, jiange_z)) + shoottarpos.localPosition;
            if (!Data.self.isDirectStart)
                if (!isCrit)
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, pos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
                }
                else
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, pos, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
                }

        }

        if(hurtType == HurtType.Burn)
        {
            // Stored before the buff is applied, so the Burn coroutine repeats this hit's damage
            // on each tick.
            burnDamage = attack;
        }
         SetHurtTypeBuff(hurtType, force, debuffTm);

        // An enemy already below zero takes no more damage, but one at exactly zero still does.
        if (curHp < 0)
            return;

        curHp -= attack;
        if (!Data.self.isDirectStart)
            myShowHpBar.ChangeBloodBar();

        // For example, 30 HP minus a 50 hit leaves -20. Inside a bubble the enemy pops and dies
        // through BubbleDead; otherwise physics and colliders are shut off so the body stops
        // colliding before GoToDead.
        if (curHp <= 0)
        {
            if (inBubble)
            {
                BubbleDead();
                return;
            }

            isHaveDeadLine = isSetDeadLine;

           

            myRigidbody.isKinematic = true;
            thisCapsuleCollider.enabled = false;

            if (thisBoxCollider != null)
            {
                thisBoxCollider.enabled = false;
            }
            GoToDead();
        }
    }



    public virtual IEnumerator Burn()
    {
        // do-while: the first tick always lands one second after the start, even if the buff ended
        // in that time. Each tick goes through SetReceiveAttack with default arguments, so it is
        // filtered and displayed like any other hit.
        do
        {
            yield return new WaitForSeconds(1);
            UIDebuff.SetUIDebuff(myTF, UIDebuff.DebuffType.灼烧, burnDamage);
            SetReceiveAttack(burnDamage, Vector3.zero, false);
        }
        while (isBuffing);
        burnCoroutine = null;
    }

    public void SetBubbleDown()
    {
        // Only does something when the enemy is inside a bubble; it hides the bubble and plays the
        // BubbleDown fall.
        if (inBubble)
        {
            inBubble = false;
            if (bubble)
            {
                bubble.SetActive(false);
            }
            SetState(StateEnum.BubbleDown);
        }
    }
    void BubbleDead()
    {
        inBubble = false;
        // inBubble is cleared even when the enemy is already dead, so a second call leaves no
        // bubble state behind.
        if (isDead)
            return;

        isDead = true;
        if (bubble)
        {
            bubble.SetActive(false);
        }
        if (isStandBy)
            isStandBy = false;



        if (!Data.self.isDirectStart)
            myShowHpBar.SetDispose();



        if (shadowTF)
        {
            shadowTF.gameObject.SetActive(false);
        }

        if (DeadAudioClip)
            SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);

        if (Data.self.curSkyEnemyBionts.Contains(this))
        {
            Data.self.curSkyEnemyBionts.Remove(this);
        }
        // Skips SetState(Dead), so no coin is spawned and no death animation parameter is set; the
        // death effects and deactivation come from StartDead.
        ShowDead();
    }

    public virtual void GoToDead()
    {
        // The isDead guard makes repeated kills harmless; the buff is cleared before the Dead
        // state so standby and animator changes are undone.
        if (isDead)
            return;
        isDead = true;

        FinishBuff();
        if (isHaveDeadLine)
        {
            curDeadI = 1;
        }
        else
        {
            curDeadI = 0;
        }
        SetState(StateEnum.Dead);
    }


    public override int GetDamage()
    {
        return attributeDataConf.GetAttack(Data.self.GetChapterLv());
    }

    public void TurnBody()
    {
        // Continuous turning only happens in the attack mode with the Wonderful creation type;
        // elsewhere facing is set on enable, on adsorption or through SetFace.
        if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.Wonderful)
        {
            if (moveTargetObj == null || isDead)
                return;

            // A target at or behind the enemy's z means facing -z with the animator mirrored. Each
            // branch only acts when the current facing is wrong, so transforms are not rewritten
            // every frame.
            if (moveTargetObj.myTF.position.z - myTF.position.z <= 0)
            {
                if (IsFaceRight)
                {
                    myTF.rotation = Quaternion.LookRotation(Vector3.back);
                    myAnimator.transform.localScale = new Vector3(-initScale.x, initScale.y, initScale.z);
                }
            }
            else
            {
                if (!IsFaceRight)
                {

                    myTF.rotation = Quaternion.LookRotation(Vector3.forward);
                    myAnimator.transform.localScale = initScale;
                }
            }
        }
    }

    public void SetFace(bool faceRight)
    {
        // The stored flag is overwritten on the next IsFaceRight read, which recomputes it from
        // the rotation.
        isFaceRight = faceRight;
        if (faceRight)
        {
            myTF.rotation = Quaternion.LookRotation(Vector3.back);
            myAnimator.transform.localScale = new Vector3(-initScale.x, initScale.y, initScale.z);
        }
        else
        {
            myTF.rotation = Quaternion.LookRotation(Vector3.forward);
            myAnimator.transform.localScale = initScale;
        }
    }

    public virtual void GetAttackI()
    {
        // With no attacks configured, the previous index and cooldown are kept.
        if(attacks.Length > 0) {
            curAttackI = UnityEngine.Random.Range(0, attacks.Length);
            attackCD = attacks[curAttackI].skillCd;
        }
    }

    public override bool GetIsCanUpdate()
    {
        // True only in the Attack state while animator layer 0 is playing the state named after
        // the index, for example "Attack2" when curAttackI is 2.
        return curStateType == StateEnum.Attack && curAnimatorStateInfo.IsName("Attack" + curAttackI);
    }
    [System.NonSerialized]
    public Tornado tornado;
    public virtual bool GetIsCanBeAdsorption(Tornado tornado)
    {
        // Succeeding here also switches to Adsorption and stores the tornado, so a true result
        // means the enemy is now captured.
        if (curHp > 0
            && biontType != BiontType.骑车狼
            && curStateType != StateEnum.Dead
            && GetBeInCamera()
            && !BeInvincible
            && curDebuffType == HurtType.NON
            && curStateType != StateEnum.Adsorption
            && curStateType != StateEnum.BubbleDown
            && curStateType != StateEnum.BubbleControl
            && isAwake
            )
        {
            SetState(StateEnum.Adsorption);
            this.tornado = tornado;
            return true;
        }
        return false;
    }

    public void SetOverAdsorption()
    {
        Vector3 p1 = myTF.position;
        Vector3 p2 = Data.self.CurPlayer.myTF.position;

        // Snaps the enemy onto the player's x and turns it to face the player along z.
        p1.x = p2.x;
        myTF.position = p1;
        myTF.rotation = Quaternion.LookRotation(new Vector3(0, 0, Data.self.CurPlayer.myTF.position.z - myTF.position.z));

        // Only mirrors when facing -z; there is no reset for the +z case here.
        if (!IsFaceRight)
        {
            if (isMonster7 == true)
            {
                myAnimator.transform.localEulerAngles = new Vector3(initAngle.x, -initAngle.y, initAngle.z);
            }
            else
            {
                myAnimator.transform.localScale = new Vector3(-initScale.x, initScale.y, initScale.z);
            }

        }
        
        SetState(StateEnum.Hurt);

        tornado = null;
    }
   


    public GameObject bubble;
    [System.NonSerialized]
    public bool inBubble;
    public virtual bool CreateBubble()
    {
       // Bosses, dead, debuffed, captured or off-camera enemies cannot be bubbled. A successful
       // bubble makes the enemy invincible and gravity-free and tells FollowC about it before
       // entering BubbleControl.
       if(bubble && curHp > 0
            && curStateType != StateEnum.Adsorption
          && curStateType != StateEnum.Dead && GetBeInCamera()
          && !BeInvincible
          && curDebuffType == HurtType.NON
          && !inBubble
          && curStateType != StateEnum.BubbleDown
          && isAwake
          && !isBoss)
        {
            bubble.SetActive(true);
            BeInvincible = true;
            myRigidbody.useGravity = false;
            FollowC.self.ResetExistEnemy(this);
            SetState(StateEnum.BubbleControl);
            return true;
        }
        return false;

    }

    void InitAttackDiss()
    {
        attackDiss = new Dictionary<int, int>();
        // Candidate distances run from min to max in steps of space, for example min 3, max 7,
        // space 2 gives 3, 5 and 7.
        for (int dis = canAttackDisMin; dis <= canAttackDisMax; dis += space)
        {
            attackDiss.Add(dis, 0);
        }
    }

    void SetAttackDis()
    {
        // Bosses always use the minimum distance and do not take part in the sharing.
        if (isBoss)
        {
            canAttackDis = canAttackDisMin;
            return;
        }

        sameTypeEnmey.Clear();
        sameTypeEnmey = Data.self.GetEnemyByType(biontType);
        SetAttackDiss();
        canAttackDis = GetMinUsedDis();
    }

    void SetAttackDiss()
    {
        for (int i = 0; i < sameTypeEnmey.Count; i++)
        {
            // The truncated canAttackDis of each same-type enemy must be one of the keys built in
            // InitAttackDiss, or the lookup throws.
            attackDiss[(int)sameTypeEnmey[i].canAttackDis]++;
        }
    }

    int GetMinUsedDis()
    {
        int minDis = int.MaxValue;
        int minUsed = int.MaxValue;
        List<int> diss = new List<int>(attackDiss.Keys);
        for (int i = 0; i < diss.Count; i++)
        {
            // The strict less-than keeps the first distance found among equal counts; for example,
            // counts 3:2, 5:0 and 7:0 give 5. An empty table returns int.MaxValue.
            if (attackDiss[diss[i]] < minUsed)
            {
                minDis = diss[i];
                minUsed = attackDiss[diss[i]];
            }
        }
        return minDis;
    }

    public void CheckLYBComboPDG()
    {
        if (biontType == BiontType.狼牙棒狼)
        {
            List<Enemy> pans = Data.self.GetEnemyByType(BiontType.平底锅狼);
            for (int i = 0; i < pans.Count; i++)
            {
                // Only a partner on walk variant 5 that is not already in a combo can pair.
                if (pans[i].curWalkI == 5 && pans[i].curStateType != StateEnum.Combo)
                {
                    bool isCombo = false;
                    // Both must face the same way. Facing +z, this enemy must be more than 10
                    // units behind the partner's z boundary; for example, with the partner at 20,
                    // z 12 passes because 12 > 10. Facing -z, the test is mirrored.
                    if (myTF.forward.normalized == pans[i].myTF.forward.normalized)
                    {
                        if (myTF.forward.normalized == Vector3.forward.normalized)
                        {
                            if (myTF.position.z > pans[i].myTF.position.z - 10)
                                isCombo = true;
                        }
                        else
                        {
                            if (myTF.position.z < pans[i].myTF.position.z + 10)
                                isCombo = true;
                        }
                    }

                    if (isCombo)
                    {
                        pans[i].SetState(StateEnum.Combo);
                        SetState(StateEnum.Combo);
                    }
                }
            }
        }
    }

    public override void SetAttackTarget()
    {
        attackTargetObj = null;
        Biont skyTarget = null;
        Biont nearestTarget = null;
        float nearestDis = 0;

        if (Data.self.CurPlayer && !Data.self.CurPlayer.isDead)
        {
            // Distance is measured to the near edge of the target along z. For example, a player
            // at z 10 with width 1 and an enemy at z 4 give an edge at 9 and a distance of 5.
            float edgeZ;
            if (Data.self.CurPlayer.myTF.position.z > myTF.position.z)
            {
                edgeZ = Data.self.CurPlayer.myTF.position.z - Data.self.CurPlayer.myTFWidth;
            }
            else
            {
                edgeZ = Data.self.CurPlayer.myTF.position.z + Data.self.CurPlayer.myTFWidth;
            }
            nearestDis = Mathf.Abs(edgeZ - myTF.position.z);
            nearestTarget = Data.self.CurPlayer;
        }

        for (int i = 0; i < RabbitMgr.Instance.rabbitList.Count; i++)
        {
            var rabbit = RabbitMgr.Instance.rabbitList[i];
            // Dead rabbits are skipped, and in Freedom mode so are rabbits ahead of the enemy in
            // z.
            if (rabbit.isDead
                || (ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.Freedom && rabbit.myTF.position.z > myTF.position.z))
                continue;

            float edgeZ;
            if (rabbit.myTF.position.z > myTF.position.z)
            {
                edgeZ = rabbit.myTF.position.z - rabbit.myTFWidth;
            }
            else
            {
                edgeZ = rabbit.myTF.position.z + rabbit.myTFWidth;
            }
            float dis = Mathf.Abs(edgeZ - myTF.position.z);
            // With no living player, nearestDis stays 0, no rabbit can be strictly nearer, and
            // both targets end up null.
            if (dis < nearestDis)
            {
                nearestDis = dis;
                nearestTarget = rabbit;
                // Sky-capable types record a sky rabbit only when it is the nearest at that point
                // in the loop; it then becomes the attack target, while movement still follows the
                // nearest target.
                if (enemyType == EnemyType.空中怪
                    || biontType == BiontType.垃圾桶狼
                    || biontType == BiontType.骑车狼
                    || biontType == BiontType.土豪狼)
                {
                    if (rabbit.isSky)
                        skyTarget = rabbit;
                }
            }
        }

        attackTargetObj = nearestTarget;
        if (skyTarget != null)
        {
            attackTargetObj = skyTarget;
        }
        moveTargetObj = nearestTarget;
    }

    public bool CheckAttackTargetInRect()
    {
        SetAttackTarget();
        if (moveTargetObj != null)
        {
            float disZ = Mathf.Abs(myTF.position.z - moveTargetObj.myTF.position.z);
            // In range when the z gap is within the target's width, or when the gap minus the
            // width is under canAttackDis; for example, width 1, gap 3.5 and canAttackDis 3 give
            // 2.5, which is in range.
            if (disZ <= moveTargetObj.myTFWidth || Mathf.Abs(disZ - moveTargetObj.myTFWidth) < canAttackDis)
            {
                return true;
            }
        }
        return false;
    }

    public bool CheckMoveTarget()
    {
        if (moveTargetObj == null || moveTargetObj.isDead)
        {
            return false;
        }
        return true;
    }
}
