/*
 * Runs the player's character or vehicle as a state machine. Awake caches components and the
 * body's width, Start spawns the HP bar and calls SetInit, and every Update reads the keyboard,
 * moves the body along z, counts down shield and stun timers, picks auto-attack targets and checks
 * for the robot transform. All state changes go through SetState, which refuses some transitions
 * depending on the current state, then SetAnimParam, which writes the state as an integer to the
 * Animator and only then updates curStateType. Damage runs from SetReceiveAttack through SetDebuff
 * or SetDead to the relive panel and SetRevive, which either restores the body in place or builds
 * a new vehicle and seats the driver in it. Much of the behaviour depends on flags shared through
 * Data.self, such as BeBtnDisable, IsPlayerInSkill and isAttackMode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 主角
/// </summary>
public class Player : Biont
{
    /// <summary>
    /// 状态
    /// </summary>
    public enum StateEnum
    {
        /// <summary>
        /// SetAnimParam sends each member's integer value to the Animator's StateI parameter, so
        /// reordering or inserting members changes the numbers the Animator receives.
        /// </summary>
        Move,
        Attack,
        SpecialHurt,
        HardHurt,
        Skill,
        Stun,
        SpecialAttack,
        ShowTankCome,
        FlyAway,
        ShowDialogue,
        Board,
        BoardShow,
        SpecialIdle,
        Summon,
        SkillPre,
        SkillEnd,
        Transform,
        SpecialPose,
        TransformCar,
        Win,
        JumpOff,
        Dead,
        BoardLoop,
        BoardEnd
    }

    /// <summary>
    /// Boss，变形汽车，副驾驶兔子，雨果变身机器人后，增加多少血量
    /// </summary>
    protected const float temporaryHpMutiple = 0.1f;
    /// <summary>
    /// 检查CD
    /// </summary>
    private const float checkCD = 0.1f;

    /// <summary>
    /// The code compares this value with 4 and 5 to choose per-character branches: the skill icon
    /// move, the AttackI animator value, arrival handling and which skill sound plays.
    /// AddAttribute(float, float) also stores it as RabbitMgr.playerId.
    /// </summary>
    public int id;
    /// <summary>
    /// When true, SetControlSkill enters SkillPre first instead of going straight to Skill.
    /// </summary>
    [CNName("技能动画")]
    public bool IsHaveSkillAnima;

    /// <summary>
    /// 蒙皮的transform，需要手动拖拽，因为蒙皮下还有个武器挂载点要用（武器就是个MeshRenderer）
    /// </summary>
    [CNName("蒙皮transform")]
    public Transform MyTFBody;
    /// <summary>
    /// 血量低时闪红的部位。要留意Boss评判释放。
    /// </summary>
    [CNName("闪红")]
    public Transform[] redBody;
    /// <summary>
    /// 普通攻击，这里有个有效判定,要注意。要留意Boss评判释放。
    /// </summary>
    [CNName("普通攻击")]
    public Transform curNormalAttack;
    /// <summary>
    /// 特殊攻击配置
    /// </summary>
    [CNName("特殊攻击")]
    public SpecialAttack specialAttack;
    /// <summary>
    /// 死亡时显示
    /// </summary>
    [CNName("死亡特效")]
    public GameObject DeadEffect;
    /// <summary>
    /// 跳下座驾特效
    /// </summary>
    public GameObject JumpOffEffect;
    /// <summary>
    /// 角色复活时音效
    /// </summary>
    public AudioClip[] reviveAC;
    /// <summary>
    /// 角色死亡时音效
    /// </summary>
    public AudioClip[] DeadAudio;
    /// <summary>
    /// Looped footstep clip. SetControlMove starts the loop when movement is accepted and the loop
    /// is idle. Update stops the loop while buttons are disabled, control is lost or no move is
    /// requested, but only when this clip is set.
    /// </summary>
    [CNName("移动音效")]
    public AudioClip moveAC;
    /// <summary>
    /// 受攻击音效
    /// </summary>
    public AudioClip hurtAC;
    /// <summary>
    /// 角色发动技能前音效
    /// </summary>
    public AudioClip speciualAttackAC;
    /// <summary>
    /// 开始发动技能音效
    /// </summary>
    public AudioClip skill1AC;
    /// <summary>
    /// 技能1生成子弹时音效
    /// </summary>
    public AudioClip skill2AC;
    /// <summary>
    /// 胜利结算时音效
    /// </summary>
    public AudioClip[] winAC;
    /// <summary>
    /// 主角羊的当前座驾血量过低需要修理
    /// </summary>
    public AudioClip carNeededRepaireAC;
    /// <summary>
    /// Boss关角色进入场景时的音效
    /// </summary>
    public AudioClip roleComeACInBossLevel;
    /// <summary>
    /// 杂兵战角色进入场景时的音效
    /// </summary>
    public AudioClip roleComeACInNumLevel;
    /// <summary>
    /// 营救关角色进入场景时的音效
    /// </summary>
    public AudioClip roleComeACInRescueLevel;
    /// <summary>
    /// 占点关角色进入场景时的音效
    /// </summary>
    public AudioClip roleComeACInZhongdianLevel;
    /// <summary>
    /// 限时关角色进入场景时的音效
    /// </summary>
    public AudioClip roleComeACInTimeLimitLevel;
    /// <summary>
    /// sky框住主角时，显示技能图标
    /// </summary>
    [CNName("技能")]
    public GameObject commonSkill;
    /// <summary>
    /// 角色生成的子弹的挂载点
    /// </summary>
    public Transform SpawnParentTF;
    /// <summary>
    /// 无敌buff的特效
    /// </summary>
    public Transform shieldBuffEffectTF;
    /// <summary>
    /// 眩晕buff的特效
    /// </summary>
    public Transform stunEffectTF;
    /// <summary>
    /// 受到击飞攻击时的特效
    /// </summary>
    public Transform HardHurtEffectTF;
    /// <summary>
    /// 复活时的特效
    /// </summary>
    public Transform ReviveEffectTF;

    /// <summary>
    /// Seconds without forward (+z) progress, outside attack mode, before SetCheckData shows the
    /// go-right hint.
    /// </summary>
    [CNName("等待多少秒后指示前进")]
    public float MaxStayTm;
    /// <summary>
    /// Added to MyTFHeigh to give the vertical offset that SetHpInit passes to the HP bar.
    /// </summary>
    [CNName("血条高度")]
    public float BiontHpAddHeigh;
    /// <summary>
    /// Used while in the Attack state, so the body walks when it moves and fires at the same time;
    /// otherwise RunSpeed applies.
    /// </summary>
    [CNName("行走速度")]
    public float WalkSpeed;
    [CNName("跑速度")]
    public float RunSpeed;
    /// <summary>
    /// Seat that SetRevive parents the driver into when it rebuilds a vehicle around it.
    /// </summary>
    [CNName("羊的位置")]
    public Transform playerPos;

    /// <summary>
    /// 血条对象
    /// </summary>
    [System.NonSerialized]
    public GameObject MyHPTF;
    /// <summary>
    /// 是否允许播放玩家挨打的音效
    /// </summary>
    [System.NonSerialized]
    public bool isCanPlayHurtAC;
    /// <summary>
    /// 上一帧的位置
    /// </summary>
    [System.NonSerialized]
    public Vector3 lastPositonV3;
    /// <summary>
    /// 当前移动向量
    /// </summary>
    [System.NonSerialized]
    public Vector3 curMoveV3;
    /// <summary>
    /// 当前护盾道具剩余时长
    /// </summary>
    [System.NonSerialized]
    public float curShieldBuffTime;
    /// <summary>
    /// 当前Boss大狼拍击技能剩余时长
    /// </summary>
    [System.NonSerialized]
    public float curStunTime;
    /// <summary>
    /// 身体半径
    /// </summary>
    [System.NonSerialized]
    public float bodyRadius;
    /// <summary>
    /// 直行指引时，计时用到
    /// </summary>
    float curStayTm;
    /// <summary>
    /// 当前速度
    /// </summary>
    [System.NonSerialized]
    public float curMoveSpeed;
    /// <summary>
    /// 胶囊碰撞盒的中心
    /// </summary>
    Vector3 capsuleColliderCenterV3;

    /// <summary>
    /// 角色当前的状态
    /// </summary>
    [System.NonSerialized]
    public StateEnum curStateType;
    /// <summary>
    /// 键盘按下时检测
    /// </summary>
    [System.NonSerialized]
    public bool isKeyBoardControl;
    /// <summary>
    /// 是否朝右走
    /// </summary>
    [System.NonSerialized]
    public bool isMoveRight;
    /// <summary>
    /// Backing field of IsDisControl. While it is true, SetControlMove does not move the body,
    /// SetControlAttack clears isAttack and SetControlSkill refuses.
    /// </summary>
    private bool isDisControl;
    /// <summary>
    /// 是否移动
    /// </summary>
    [System.NonSerialized]
    public bool isMove;
    /// <summary>
    /// 是否攻击
    /// </summary>
    [System.NonSerialized]
    public bool isAttack;
    /// <summary>
    /// 是否显示坦克
    /// </summary>
    [System.NonSerialized]
    public bool isShowTank;
    /// <summary>
    /// 看完与Boss的对话。
    /// </summary>
    [System.NonSerialized]
    public bool isEndDialogue;
    /// <summary>
    /// When true, SetReceiveAttack ignores every hit. With id 5, the arrival-complete block in
    /// Update runs only when this is false.
    /// </summary>
    public bool IsShiYong; //是试用关卡吗？
    /// <summary>
    /// 当前攻击值
    /// </summary>
    [System.NonSerialized]
    public int curAttackVal;
    /// <summary>
    /// 当前怒气值
    /// </summary>
    [System.NonSerialized]
    public int curAngry;
    /// <summary>
    /// Once curAngry reaches this value, SetControlSpecialAttack requests SpecialAttack on every
    /// check until the value drops.
    /// </summary>
    [CNName("怒气值max")]
    public int maxAngry = 10;
    /// <summary>
    /// Added per SetAddAnger call while below the maximum. With max 10 and a step of 3, the value
    /// goes 9 → 12, and the next call clamps it to 10.
    /// </summary>
    [CNName("怒气值每次增加量")]
    public int angryAddWithCombo = 1;
    /// <summary>
    /// 血量低于该比例时警告
    /// </summary>
    [Range(0f, 1f)]
    public float HpWarningNum = 0.2f;
    /// <summary>
    /// 当前关卡
    /// </summary>
    [System.NonSerialized]
    public int curLevel;
    /// <summary>
    /// 刚体
    /// </summary>
    [System.NonSerialized]
    public Rigidbody thisRigidbody;

    /// <summary>
    /// 羊对象
    /// </summary>
    [System.NonSerialized]
    public Sheep sheep;
    /// <summary>
    /// 羊的Obj
    /// </summary>
    GameObject mSheepObj;
    /// <summary>
    /// 无敌时有敌人靠近时进行自动攻击
    /// </summary>
    [System.NonSerialized]
    public Biont autoAttackEnemy;
    /// <summary>
    /// 胶囊
    /// </summary>
    [System.NonSerialized]
    public BoxCollider thisBoxCollider;
    /// <summary>
    /// 载具，人物进入游戏状态
    /// </summary>
    public bool isComeEnd;
    /// <summary>
    /// 载具，载具类型
    /// </summary>
    public RoleType curType;
    /// <summary>
    /// 兔子的召唤CD
    /// </summary>
    public float summonCd;
    //表情说明
    public Transform faceShowPoint;

    /// <summary>
    /// Tool.time before which the special-attack sound may not play again. Setting it to now plus
    /// one second limits that sound to about once a second, even though SpecialAttack is requested
    /// on every check.
    /// </summary>
    float specialAttackTimeOut;
    /// <summary>
    /// 自动接触的怪
    /// </summary>
    [System.NonSerialized]
    public Biont autoAttackBiont;
    /// <summary>
    /// Nearest live flying enemy in front, rebuilt by CheckAttackEnemy. CheckFrontEnemy also blocks
    /// rightward movement when this enemy is in contact.
    /// </summary>
    Biont minDistanceSkyBiont;
    /// <summary>
    /// Boss关卡，进入汽车时，按铃铛技能图标显示的高度进度。
    /// </summary>
    public float skillHigh;
    /// <summary>
    /// sky框住主角时，显示技能图标，技能目标位置和角度
    /// </summary>
    Vector3 skillGoalPosV3;
    /// <summary>
    /// sky框住主角时，显示技能图标，技能目标位置和角度
    /// </summary>
    Vector3 skillGoalRotateV3;

    /// <summary>
    /// 当前减益持续时间
    /// </summary>
    [System.NonSerialized]
    public float debuffTm;

    /// <summary>
    /// 是否已ON在ElevatorMove上
    /// </summary>
    [System.NonSerialized]
    public bool mIsOnPlane;
    /// <summary>
    /// Platform the body is parented to. The isOnPlane setter accepts true only while this is set.
    /// </summary>
    [System.NonSerialized]
    public ElevatorMove elevatorMove;
    [System.NonSerialized]
    public Tween moveTween;
    [System.NonSerialized]
    public Tween scaleTween;
    public float boardOnSpringTm;
    /// <summary>
    /// Together with BeTransformRobot, selects the CheckTransform branch. When both are true, an
    /// idle timer leads to SpecialIdle. When this is true and BeTransformRobot is false, the robot
    /// transform starts once curTransformCD is full.
    /// </summary>
    public bool BePlayerTransform;
    [KV.VisibilityWithBool("BeTransformRobot", false)]
    public Vector3 initScale_Car;
    /// <summary>
    /// Target scale for MyTFBody when the transform starts. The x sign is flipped to match the
    /// facing, because SetRotation mirrors x.
    /// </summary>
    [KV.VisibilityWithBool("BeTransformRobot", false)]
    public Vector3 initScale_Robot;
    [KV.VisibilityWithBool("BePlayerTransform", true)]
    public bool BeTransformRobot;
    [KV.VisibilityWithBool("BeTransformRobot", false)]
    public GameObject TransformRobotObj;
    /// <summary>
    /// When active, CheckTransform calls its UpdateLogic every frame. SetTransformRobot activates
    /// it at the start of the transform.
    /// </summary>
    [KV.VisibilityWithBool("BeTransformRobot", false)]
    public CarTransformRobotAni TransformRobotAni;
    /// <summary>
    /// Latch that CheckTransform sets when it starts the transform coroutine, so the coroutine is
    /// not started again on later frames while this stays true.
    /// </summary>
    [System.NonSerialized]
    public bool BeTransformRobotAni;
    /// <summary>
    /// The transform begins when curTransformCD is greater than or equal to this value.
    /// </summary>
    [KV.VisibilityWithBool("BePlayerTransform", true)]
    public int MaxTransformCD;
    [System.NonSerialized]
    public int curTransformCD;
    /// <summary>
    /// Seconds of standing still in Move before CheckTransform switches to SpecialIdle. It is an
    /// int compared against a float that accumulates deltaTime.
    /// </summary>
    public int MaxSpecialPoseDelayTM;
    float curSpecialPoseDelayTM;
    /// <summary>
    /// Car parts are shown at the start of the transform and hidden when it ends. Robot parts are
    /// shown 0.1 s after the start by ShowRobot and stay shown when it ends.
    /// </summary>
    public GameObject[] aniCarTFs;
    public GameObject[] aniRobotTFs;

    public SkillData[] skillPreData;

    /// <summary>
    /// Serializable so Unity shows and saves the entries of skillPreData in the Inspector.
    /// </summary>
    [System.Serializable]
    public class SkillData
    {
        public float aniTM;
        public AnimaPointEffect aniObjEffect;
        public MoveEvent moveEvent;
    }

    /// <summary>
    /// Seat for the driver during the robot transform. Its scale and rotation are taken from the
    /// matching driver entry of the robot's Vehicle.
    /// </summary>
    public Transform playerPos1;
    /// <summary>
    /// While true, Update only pins MyTFBody to bossSkillMoveTra and skips input, timers and every
    /// other per-frame step.
    /// </summary>
    bool isBossSkillMove;
    Transform bossSkillMoveTra;

    /// <summary>
    /// Rabbit id that SummonRabbit saves when it takes the animated path, for the parameterless
    /// Summon to read later.
    /// </summary>
    int rabbitNeedSummonId; 

    /// <summary>
    /// 得到是否朝右
    /// </summary>
    /// <returns></returns>
    public bool IsLookRight
    {
        // SetRotation uses euler y of 0 or 180, so facing +z counts as right. An exactly sideways
        // facing (dot 0) also counts as right.
        get { return Vector3.Dot(myTF.forward, Vector3.forward) >= 0; }
    }
    /// <summary>
    /// 受击，停止感知他人输入操作。
    /// </summary>
    public bool IsDisControl { get { return isDisControl; } set { isDisControl = value; } }

    /// <summary>
    /// 羊的物体对象，能切换座驾，这个物体是不变的，生成时需要在外部赋值
    /// </summary>
    public GameObject sheepObj
    {
        // Other Player code often checks this field to decide whether a driver is present, for
        // example to play the driver's clips instead of its own.
        get { return mSheepObj; }
        set
        {
            // Assigning null only clears the field. The cached sheep keeps its earlier value.
            mSheepObj = value;
            if (mSheepObj != null)
            {
                sheep = mSheepObj.GetComponent<Sheep>();
                // When a car receives a driver, the object that holds its Vehicle's upSpring (the
                // spring's parent) is destroyed.
                if (curType == RoleType.T_Car)
                {
                    Vehicle tempVe = transform.GetComponent<Vehicle>();
                    if (tempVe != null && tempVe.upSpring != null)
                        Destroy(tempVe.upSpring.transform.parent.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected virtual void Awake()
    {
        //初始化成员变量
        myTF = transform;
        // Every component is cached here. Missing a Rigidbody, CapsuleCollider or BoxCollider
        // causes errors later in OnEnable, OnDisable and Update, which use them without checks.
        thisRigidbody = GetComponent<Rigidbody>();
        myAnimator = GetComponentInChildren<Animator>();
        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        thisBoxCollider = GetComponent<BoxCollider>();
        sheep = GetComponentInChildren<Sheep>();

        // Direction 1 is the capsule's Y axis, which is an upright body. Radius 0.5 with scale z 2
        // gives bodyRadius 1 and width 2. For a lying capsule, height 4 with scale 2 gives
        // bodyRadius 4, and width is set to that same 4. The width is the contact gap used by
        // CheckCanMove and CheckFrontEnemy.
        if (thisCapsuleCollider.direction == 1)
        {
            bodyRadius = thisCapsuleCollider.radius * myTF.localScale.z;
            myTFWidth = bodyRadius * 2;
        }
        else
        {
            bodyRadius = thisCapsuleCollider.height * myTF.localScale.z * 0.5f;
            myTFWidth = bodyRadius;
        }
        // The offset is scaled by x only and ignores rotation. Update adds it to the position each
        // frame to get bodyCenterV3.
        capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    protected virtual void Start()
    {
        // The bar is spawned only outside direct-start mode and only if none exists yet. SetInit
        // then binds it through SetHpInit.
        if (!Data.self.isDirectStart && MyHPTF == null) MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity);
        isEndDialogue = false;
        // Goes through the setter; with elevatorMove still null, false is accepted.
        isOnPlane = false;
        isCanPlayHurtAC = true;
        SetInit();
        Data.self.SetEnemyTarget();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    protected virtual void OnEnable()
    {
        // Undoes OnDisable, which hides the bar and turns colliders and gravity off.
        if (MyHPTF) MyHPTF.SetActive(true);
        thisBoxCollider.enabled = true;
        thisCapsuleCollider.enabled = true;
        thisRigidbody.useGravity = true;
    }
    /// <summary>
    /// 角色参数重置
    /// </summary>
    public virtual void SetInit()
    {
        // SetInitAttribute runs before SetHpInit so a derived class can set its values before
        // maxHp is passed to the bar. AddAttribute runs last so the rabbit bonus is applied to the
        // reset curHp.
        IsDisControl = false;
        isDead = false;
        lastPositonV3 = myTF.position;
        SetInitAttribute();
        curStayTm = 0;
        SetHpInit();
        if (sheep && sheepObj != null) sheep.gameObject.SetActive(true);
        if (specialAttack != null && specialAttack.SpecialAttackTF != null)
            specialAttack.SpecialAttackTF.gameObject.SetActive(false);
        AddAttribute();
    }
    /// <summary>
    /// 血条重置
    /// </summary>
    public void SetHpInit(bool force = false)
    {
        // By default an existing bar is only rebound. With force, or with no bar, the old bar is
        // deactivated and a fresh one is spawned from the UI pool before binding.
        if (MyHPTF && !force)
        {
            MyHPTF.GetComponent<BiontHp>().setFatherTF(this, MyTFHeigh + BiontHpAddHeigh, maxHp, HpWarningNum);
        }
        else
        {
            if (MyHPTF != null) MyHPTF.SetActive(false);
            MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity);
            MyHPTF.GetComponent<BiontHp>().setFatherTF(this, MyTFHeigh + BiontHpAddHeigh, maxHp, HpWarningNum);
        }
    }
    /// <summary>
    /// 角色参数重置派生类实现
    /// </summary>
    protected virtual void SetInitAttribute()
    {
    }

    /// <summary>
    /// Name of the Animator integer parameter that receives the state's enum value.
    /// </summary>
    public static string stateI_Str = "StateI";
    /// <summary>
    /// 设置角色状态
    /// </summary>
    /// <param name="stateEnum"></param>
    public virtual void SetState(StateEnum stateEnum)
    {
        // Once the game is won, only Move and Win are accepted.
        if (Data.self.isGameWin && stateEnum != StateEnum.Move && stateEnum != StateEnum.Win)
            return;
        // The switch checks the state being left, and each return refuses the new state. From
        // SkillEnd, FlyAway or Summon only Move is allowed. From Skill, only Move or SkillEnd.
        // From SkillPre, only Move or Skill. From JumpOff, only Move or BoardLoop. From BoardLoop,
        // anything but Board. From SpecialHurt, anything but Attack or SpecialHurt. States not
        // listed accept any change.
        switch (curStateType)
        {
            case StateEnum.Attack:
                // Leaving Attack hides the normal-attack object, including when Attack is
                // requested again.
                curNormalAttack.gameObject.SetActive(false);
                break;
            case StateEnum.HardHurt:
                // During skill teaching, a hard-hurt body may still enter Skill or SkillPre.
                // Otherwise only Move, Transform or Summon can end HardHurt.
                if ((stateEnum == StateEnum.Skill || stateEnum == StateEnum.SkillPre) && (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_Skill))
                {

                }
                else
                {
                    if (!(stateEnum == StateEnum.Move || stateEnum == StateEnum.Transform || stateEnum == StateEnum.Summon))
                        return;
                }
                break;
            case StateEnum.SkillEnd:
                if (stateEnum != StateEnum.Move)
                    return;
                break;
            case StateEnum.Skill:
                switch (stateEnum)
                {
                    case StateEnum.Move:
                    case StateEnum.SkillEnd:
                        // Ending the skill gives the buttons back. Entering Skill does not clear
                        // this flag, so leaving Skill is where it is re-enabled.
                        Data.self.BeBtnDisable = false;
                        if (id == 4) SetShowSkillMove(false);
                        break;
                    default:
                        return;
                }
                break;
            case StateEnum.FlyAway:
                if (stateEnum != StateEnum.Move)
                    return;
                break;
            case StateEnum.SkillPre:
                switch (stateEnum)
                {
                    case StateEnum.Move:
                    case StateEnum.Skill:
                        break;
                    default:
                        return;
                }
                break;
            case StateEnum.Summon:
                if (stateEnum != StateEnum.Move)
                    return;
                break;
            case StateEnum.Board:
                break;
            case StateEnum.BoardLoop:
                if (stateEnum == StateEnum.Board)
                    return;
                break;
            case StateEnum.JumpOff:
                switch (stateEnum)
                {
                    case StateEnum.Move:
                    case StateEnum.BoardLoop:
                        break;
                    default:
                        return;
                }
                break;
            case StateEnum.Stun:
                break;
            case StateEnum.SpecialAttack:
                // If attack is still held when SpecialAttack ends, the state is set to Move
                // directly and Attack is requested again. The recursive call then sees Move, which
                // has no restriction, so holding the attack keeps attacking.
                if (stateEnum == StateEnum.Move && isAttack)
                {
                    //解释了有些怪BUG没拖到普通攻击，然后按住攻击的情况下，切座驾，出现无法攻击的情况
                    curStateType = StateEnum.Move;
                    SetState(StateEnum.Attack);
                    return;
                }
                // During skill teaching, a skill may interrupt the special attack, and the
                // normal-attack object is hidden first.
                if ((stateEnum == StateEnum.Skill || stateEnum == StateEnum.SkillPre)
                    && PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_Skill)
                {
                    curNormalAttack.gameObject.SetActive(false);
                }
                else if (stateEnum != StateEnum.Move)
                    return;
                break;
            case StateEnum.Transform:
                break;
            case StateEnum.SpecialHurt:
                if (stateEnum == StateEnum.Attack || stateEnum == StateEnum.SpecialHurt)
                    return;
                break;
        }

        // When this body carries a driver, the driver's hurt clip plays instead of its own. The
        // same driver-first choice is used for the special-attack, skill, death and win sounds.
        if (stateEnum == StateEnum.HardHurt || stateEnum == StateEnum.SpecialHurt || stateEnum == StateEnum.Stun)
        {
            if (sheepObj)
                SoundEffectMgr.self.SetPlayEffectAC(sheepObj.GetComponent<Player>().hurtAC);
            else
                SoundEffectMgr.self.SetPlayEffectAC(hurtAC);
        }
        // curStateType changes only inside SetAnimParam, so all the checks above see the old
        // state.
        SetAnimParam(stateEnum);
    }
    /// <summary>
    /// 配置动画参数
    /// </summary>
    /// <param name="stateEnum"></param>
    public void SetAnimParam(StateEnum stateEnum)
    {
        // Called directly, this method skips every transition rule in SetState. OnDisable uses it
        // that way to force Move.
        switch (stateEnum)
        {
            case StateEnum.Attack:
                //根据转向判定是往前或往后放技能
                GetAttackDirection();
                break;
            case StateEnum.Skill:
                if (id == 4) SetShowSkillMove(true);
                break;
            case StateEnum.SkillPre:
                if (id == 4) SetShowSkillMove(true);
                break;
            case StateEnum.Dead:
                // Death also disables the buttons. SetDeadState is what turns them back on.
                isDead = true;
                Data.self.BeBtnDisable = true;
                break;
            case StateEnum.Board:
                // 坐下动画
                if (isChangeBossCar == true) return;
                break;
            default:
                break;
        }
        //状态参数设置
        myAnimator.SetInteger(stateI_Str, (int)stateEnum);
        curStateType = stateEnum;
    }

    /// <summary>
    /// 检测键盘输入
    /// </summary>
    private void SetCheckKeyboard()
    {
        // When buttons are disabled, keyboard input is not read at all.
        if (Data.self.BeBtnDisable) return;
        // If A and D are both held, A wins.
        if (Input.GetKey(KeyCode.A))
        {
            isKeyBoardControl = true;
            SetControlMove(true, false);
        }
        else if (Input.GetKey(KeyCode.D))
        {
            isKeyBoardControl = true;
            SetControlMove(true, true);
        }
        else
        {
            isKeyBoardControl = false;
        }
        // Releasing J clears the attack only in direct-start mode.
        if (Input.GetKey(KeyCode.J))
            SetControlAttack(true);
        else if (Data.self.isDirectStart)
            SetControlAttack(false);
        // Space forces SpecialAttack without checking anger, unlike SetControlSpecialAttack.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (sheepObj) SoundEffectMgr.self.SetPlayEffectAC(sheepObj.GetComponent<Player>().speciualAttackAC);
            else SoundEffectMgr.self.SetPlayEffectAC(speciualAttackAC);
            SetState(StateEnum.SpecialAttack);
        }
        // Keys 1 to 6 map to rabbit ids 0 to 5.
        if (Input.GetKeyDown(KeyCode.Alpha1)) SummonRabbit(0);
        if (Input.GetKeyDown(KeyCode.Alpha2)) SummonRabbit(1);
        if (Input.GetKeyDown(KeyCode.Alpha3)) SummonRabbit(2);
        if (Input.GetKeyDown(KeyCode.Alpha4)) SummonRabbit(3);
        if (Input.GetKeyDown(KeyCode.Alpha5)) SummonRabbit(4);
        if (Input.GetKeyDown(KeyCode.Alpha6)) SummonRabbit(5);
        // X toggles pulling in every attract object and enables the throttled CheckAttract loop.
        if (Input.GetKeyDown(KeyCode.X))
        {
            isAttract = !isAttract;
            for (int i = 0; i < Data.self.attracts.Count; i++)
            {
                Data.self.attracts[i].StartAttract(isAttract);
            }
        }
    }
    /// <summary>
    /// 检查CD与持续时间
    /// </summary>
    protected virtual void SetCheckData()
    {
        // When the shield runs out, its effect is hidden. SetReceiveAttack ignores damage while
        // this value is above zero.
        if (curShieldBuffTime > 0)
        {
            curShieldBuffTime -= Tool.deltaTime;
            if (curShieldBuffTime <= 0)
            {
                shieldBuffEffectTF.gameObject.SetActive(false);
            }
        }
        // The stun timer counts down only while the state is Stun. At zero it hides the effect,
        // returns the driver to Idle and gives control back.
        if (curStunTime > 0 && curStateType == StateEnum.Stun)
        {
            curStunTime -= Tool.deltaTime;
            if (curStunTime <= 0)
            {
                stunEffectTF.gameObject.SetActive(false);
                if (sheep && sheepObj != null)
                    sheep.SetStateType(Sheep.StateType.Idle);
                IsDisControl = false;
            }
        }

        // Per-frame displacement. It must be taken before lastPositonV3 is overwritten.
        curMoveV3 = myTF.position - lastPositonV3;
        lastPositonV3 = myTF.position;
        //直行
        if (!Data.self.isAttackMode)
        {
            if (ChapterMgr.self.GameStart)
            {
                // A z change of zero or less counts as no progress. The hint shows once the
                // accumulated time reaches MaxStayTm, and the check runs before the add, so it
                // appears a frame late. Any forward step hides it and resets the timer.
                if (curMoveV3.z <= 0)
                {
                    if (curStayTm >= MaxStayTm)
                        GamePanel.self.showGoRightAni(true);
                    curStayTm += Tool.deltaTime;
                }
                else if (curStayTm != 0)
                {
                    GamePanel.self.showGoRightAni(false);
                    curStayTm = 0;
                }
            }
        }
        //攻击模式
        if (Data.self.isAttackMode)
        {
            // Target selection runs only in attack mode, so autoAttackBiont and
            // minDistanceSkyBiont keep their old values outside it.
            CheckAttackEnemy();
        }
        //特殊攻击按钮判定
        SetControlSpecialAttack();
    }
    /// <summary>
    /// 更新
    /// </summary>
    public virtual void Update()
    {
        // In fly mode this component does nothing per frame.
        if (Data.self.beFlyModel)
            return;
        if (isBossSkillMove)
        {
            DoBossSkillMove();
            return;
        }
        // While changing to the boss car, the normal update is skipped. The body waits for
        // beStartMoveToBoss, then runs right until it is within 50 units of the boss car in z. For
        // example, with the boss at z 120 and the body at z 60 the gap is 60, so it keeps running;
        // at z 71 the gap is 49, so the jump path starts once.
        if (isChangeBossCar)
        {
            if (!beStartMoveToBoss)
            {
                return;
            }
            if (bossCar)
            {
                var endPosition = bossCar.myTF.position;
                if ((endPosition.z - myTF.position.z) > 50)
                {
                    bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
                    SetControlMove(true, true);
                }
                else
                {
                    DoMoveToBossCar();
                    isChangeBossCar = false;
                }
            }else
            {
                // With no boss car, the jump path starts at once.
                DoMoveToBossCar();
                isChangeBossCar = false;
            }
            return;
        }
        // Caches the base layer's current animator state for use during this frame.
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        // On a platform or in attack mode, physics velocity is zeroed because movement comes from
        // Translate.
        if (isOnPlane || Data.self.isAttackMode)
        {
            if (thisRigidbody.velocity != Vector3.zero)
                thisRigidbody.velocity = Vector3.zero;
        }
        if (Data.self.BeBtnDisable || IsDisControl || !isMove)
        {
            if (SoundEffectMgr.self.loopaudio.isPlaying && moveAC != null)
            {
                SoundEffectMgr.self.SetPlayloopAC(false);
            }
        }

        // The body centre is refreshed before input, timers and targeting so they all use this
        // frame's position.
        bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        SetCheckKeyboard();
        SetCheckData();
        CheckTransform();

        CheckAttract();

        // While the start point is active and the body has not passed its end marker, the buttons
        // stay disabled and the body runs right on its own, unless it is transforming. Once past
        // the marker, or with no start point, arrival completes one time, guarded by isComeEnd.
        // Completing means control returns, the HP bar is rebound, self and driver are marked as
        // arrived, the camera follows and the game start is queued.
        if (Data.self.curStartPoint != null)
        {
            if (transform.position.z < Data.self.curStartPoint.endTra.position.z && Data.self.curStartPoint.gameObject.activeSelf && !isComeEnd)
            {
                Data.self.BeBtnDisable = true;
                if (curStateType != StateEnum.Transform)
                {
                    isComeEnd = false;
                    SetControlMove(true, true);
                }
            }
            else if (!isComeEnd)
            {
                // With id 5, arrival waits until the body is not in Transform and is not a trial
                // level. Any other id completes immediately.
                if (id == 5 && !IsShiYong && curStateType != StateEnum.Transform)
                {
                    IsDisControl = false;
                    Data.self.BeBtnDisable = false;
                    SetHpInit();
                    isComeEnd = true;
                    if (sheepObj != null)
                        sheepObj.GetComponent<Player>().isComeEnd = true;
                    CameraMgr.self.SetFollowTarget(myTF);
                    Tool.SetCoroutine(this, () => { GamePanel.self.SetStartGame(); });
                }
                else if (id != 5)
                {
                    IsDisControl = false;
                    Data.self.BeBtnDisable = false;
                    SetHpInit();
                    isComeEnd = true;
                    if (sheepObj != null)
                        sheepObj.GetComponent<Player>().isComeEnd = true;
                    CameraMgr.self.SetFollowTarget(myTF);
                    Tool.SetCoroutine(this, () => { GamePanel.self.SetStartGame(); });
                }
            }
        }
        else if (!isComeEnd)
        {
            // Same arrival completion as above, for levels with no start point.
            if (id == 5 && !IsShiYong && curStateType != StateEnum.Transform)
            {
                IsDisControl = false;
                Data.self.BeBtnDisable = false;
                SetHpInit();
                isComeEnd = true;
                if (sheepObj != null)
                    sheepObj.GetComponent<Player>().isComeEnd = true;
                CameraMgr.self.SetFollowTarget(myTF);
                Tool.SetCoroutine(this, () => { GamePanel.self.SetStartGame(); });
            }
            else if (id != 5)
            {
                IsDisControl = false;
                Data.self.BeBtnDisable = false;
                SetHpInit();
                isComeEnd = true;
                if (sheepObj != null)
                    sheepObj.GetComponent<Player>().isComeEnd = true;
                CameraMgr.self.SetFollowTarget(myTF);
                Tool.SetCoroutine(this, () => { GamePanel.self.SetStartGame(); });
            }
        }
    }
    /// <summary>
    /// 转向
    /// </summary>
    /// <param name="IsRight"></param>
    public void SetRotation(bool IsRight)
    {
        // The body flips only when the facing actually changes. The root is rotated 180° and
        // MyTFBody's x scale is negated, so calling this with the current direction does nothing
        // and never double-mirrors the scale.
        if (IsLookRight)
        {
            if (!IsRight)
            {
                myTF.eulerAngles = new Vector3(0, 180, 0);
                MyTFBody.localScale = new Vector3(-MyTFBody.localScale.x, MyTFBody.localScale.y, MyTFBody.localScale.z);
            }
        }
        else
        {
            if (IsRight)
            {
                myTF.eulerAngles = Vector3.zero;
                MyTFBody.localScale = new Vector3(-MyTFBody.localScale.x, MyTFBody.localScale.y, MyTFBody.localScale.z);
            }
        }
    }
    /// <summary>
    /// 是否进行移动操作
    /// </summary>
    /// <param name="isDown"></param>
    /// <param name="isRight"></param>
    public void SetControlMove(bool isDown, bool isRight)
    {
        // The intent is recorded even when the move is refused, and the Update sound check reads
        // isMove.
        isMove = isDown;
        isMoveRight = isRight;
        //移动判定
        if (isMove && !IsDisControl && CheckCanMove() && !Data.self.IsPlayerInSkill)
        {
            // In attack mode with enemy creation type 0, the body turns toward the input and
            // always translates forward with a positive speed. Forward is 1 while attacking (walk)
            // and 2 otherwise (run).
            if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == 0)
            {
                SetRotation(isMoveRight);
                if (curStateType == StateEnum.Attack)
                {
                    myAnimator.SetFloat("Forward", 1);
                    curMoveSpeed = WalkSpeed;
                    if (id == 5)
                        myAnimator.SetInteger("AttackI", 2);
                }
                else
                {
                    myAnimator.SetFloat("Forward", 2);
                    curMoveSpeed = RunSpeed;
                }
            }
            else if (!isRight)
            {
                if (curStateType == StateEnum.Attack)
                {
                    myAnimator.SetFloat("Forward", -1);
                    curMoveSpeed = -WalkSpeed;
                    if (id == 5)
                        myAnimator.SetInteger("AttackI", 1);
                }
                else
                {
                    myAnimator.SetFloat("Forward", -2);
                    curMoveSpeed = -RunSpeed;
                }
            }
            else
            {
                if (curStateType == StateEnum.Attack)
                {
                    myAnimator.SetFloat("Forward", 1);
                    curMoveSpeed = WalkSpeed;
                    if (id == 5)
                        myAnimator.SetInteger("AttackI", 2);
                }
                else
                {
                    myAnimator.SetFloat("Forward", 2f);
                    curMoveSpeed = RunSpeed;
                }
            }
            // Translate works in local space, so with the root rotated 180° a positive speed moves
            // it toward -z.
            myTF.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);
            // 移动脚步音效
            if (!SoundEffectMgr.self.loopaudio.isPlaying && moveAC != null)
            {
                SoundEffectMgr.self.SetPlayloopAC(moveAC);
            }
        }
        else
        {
            curMoveSpeed = 0;
            // The Animator is touched only while its object is active in the hierarchy.
            if (myAnimator.gameObject.activeInHierarchy)
            {
                myAnimator.SetFloat("Forward", 0);
                if (id == 5)
                    myAnimator.SetInteger("AttackI", 0);
            }
        }
    }
    /// <summary>
    /// 移动判定
    /// </summary>
    bool CheckCanMove()
    {
        // Both hurt states block all movement, and so does a rabbit in its special attack.
        if (curStateType == StateEnum.HardHurt || curStateType == StateEnum.SpecialHurt || (curStateType == StateEnum.SpecialAttack && curType == RoleType.T_Rabbit))
        {
            return false;
        }
        else if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == 0)
        {
            return true;
        }
        else
        {
            // Moving right is blocked by an enemy in contact or by the right bound: CurDoorEPos.z
            // <= z + width. With the bound at 100, width 2 and z 98, 100 <= 100, so the move is
            // refused.
            if (isMoveRight)
            {
                if (CheckFrontEnemy())
                {
                    return false;
                }
                else
                {
                    if (CameraMgr.self.CurDoorEPos.z <= (myTF.position.z + myTFWidth))
                        return false;
                }
            }
            else
            {
                if (!isMoveRight)
                {
                    // Moving left is blocked when the left bound is within one width:
                    // CurDoorSPos.z >= z − width.
                    if (CameraMgr.self.CurDoorSPos.z >= (myTF.position.z - myTFWidth))
                        return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// 前面是否有有效怪
    /// </summary>
    /// <returns></returns>
    bool CheckFrontEnemy()
    {
        // No target, a dead target, a cage, or a BOSS_lpz in the sky never blocks movement.
        if (autoAttackBiont == null || autoAttackBiont.isDead || autoAttackBiont.GetComponent<Cage>() != null
        || (autoAttackBiont.GetComponent<BOSS_lpz>() != null && autoAttackBiont.GetComponent<BOSS_lpz>().isInSky))//有这个属性，说明是Boss卡车，在缩短时，主角后退，不会受伤
            return false;
        // Contact means the z gap between centres is at most the sum of both widths. Widths 2 and
        // 3 with a gap of 4.5 block the move. A negative gap, with the target behind, also counts.
        if (minDistanceSkyBiont == null)
            return (autoAttackBiont.bodyCenterV3.z - bodyCenterV3.z) <= (myTFWidth + autoAttackBiont.myTFWidth);
        return (autoAttackBiont.bodyCenterV3.z - bodyCenterV3.z) <= (myTFWidth + autoAttackBiont.myTFWidth) || (minDistanceSkyBiont.bodyCenterV3.z - bodyCenterV3.z) <= (myTFWidth + minDistanceSkyBiont.myTFWidth);
    }
    /// <summary>
    /// 是否有在攻击的意图
    /// </summary>
    /// <param name="isDown"></param>
    public void SetControlAttack(bool isDown)
    {
        // Input may turn the attack on, but losing control, game over, a win or not having arrived
        // yet forces it off.
        isAttack = isDown;
        if (IsDisControl || Data.self.isGameOver || Data.self.isGameWin || !isComeEnd)
            isAttack = false;
    }
    /// <summary>
    /// 设置特殊攻击按钮按下
    /// </summary>
    private void SetControlSpecialAttack()
    {
        // No special-attack configuration means no automatic trigger.
        if (specialAttack == null)
            return;
        if (isDead || isShowTank || curStateType == StateEnum.Skill || Data.self.IsPlayerInSkill || curStateType == StateEnum.HardHurt || curStateType == StateEnum.SpecialHurt)
            return;
        // This does not reset curAngry. Only the sound is limited by specialAttackTimeOut;
        // SpecialAttack is requested on every call.
        if (curAngry >= maxAngry)
        {
            if (Tool.time >= specialAttackTimeOut)
            {
                if (sheepObj) SoundEffectMgr.self.SetPlayEffectAC(sheepObj.GetComponent<Player>().speciualAttackAC);
                else SoundEffectMgr.self.SetPlayEffectAC(speciualAttackAC);
                specialAttackTimeOut = Tool.time + 1f;
            }
            SetState(StateEnum.SpecialAttack);
        }
    }
    /// <summary>
    /// 在攻击模式下，自动判定是否点击到了攻击目标
    /// </summary>
    void CheckAttackEnemy()
    {
        // New lists are built on every call: enemies (ground plus sky), and enemies plus cages.
        var enemyBoints = new List<Biont>();
        var enemyAndCageBionts = new List<Biont>();

        enemyBoints.AddRange(Data.self.curGroundEnemyBionts);
        enemyBoints.AddRange(Data.self.curSkyEnemyBionts);
        enemyAndCageBionts.AddRange(enemyBoints);
        enemyAndCageBionts.AddRange(Data.self.curCages);

        Biont tempBiont = null, autoAttackEnemyBiont = null;
        minDistanceSkyBiont = null;
        Biont tBi;
        // int.MaxValue is used as a float upper bound for the distance search.
        float tDis = 0, findMinDistance = int.MaxValue;
        // Pass 1: the nearest live enemy or cage in front, at any range. This becomes
        // autoAttackBiont, which CheckFrontEnemy uses.
        for (int i = 0; i < enemyAndCageBionts.Count; i++)
        {
            tBi = enemyAndCageBionts[i];
            tDis = Vector3.Distance(tBi.myTF.position, myTF.position);
            if (tDis < findMinDistance && !tBi.isDead)
            {
                if (CheckMonsterIsFront(tBi))
                {
                    findMinDistance = tDis;
                    tempBiont = tBi;
                }
            }
        }
        findMinDistance = int.MaxValue;
        // Pass 2: the nearest live sky enemy in front, which becomes minDistanceSkyBiont.
        for (int i = 0; i < Data.self.curSkyEnemyBionts.Count; i++)
        {
            tBi = Data.self.curSkyEnemyBionts[i];
            tDis = Vector3.Distance(tBi.myTF.position, myTF.position);
            if (tDis < findMinDistance && !tBi.isDead)
            {
                if (CheckMonsterIsFront(tBi))
                {
                    findMinDistance = tDis;
                    minDistanceSkyBiont = tBi;
                }
            }
        }
        findMinDistance = int.MaxValue;
        // Pass 3: the nearest live enemy in front that is also inside the camera view. This
        // becomes autoAttackEnemy.
        for (int i = 0; i < enemyBoints.Count; i++)
        {
            tBi = enemyBoints[i];
            tDis = Vector3.Distance(tBi.myTF.position, myTF.position);
            if (tDis < findMinDistance && !tBi.isDead
                && CheckMonsterIsFront(tBi) && tBi.GetBeInCamera())
            {
                // Any live enemy whose type is not BiontType.钻地狼 qualifies. A 钻地狼 qualifies only
                // if it is not invincible or carries EnemyDashRoar or BossFly.
                if ((!tBi.isDead && tBi.biontType != BiontType.钻地狼) || (!tBi.BeInvincible || tBi.GetComponent<EnemyDashRoar>() != null || tBi.GetComponent<BossFly>() != null))
                {
                    findMinDistance = tDis;
                    autoAttackEnemyBiont = tBi;
                }
            }
        }
        //攻占关这么判定的目的是为了，宝箱不在视野范围内时，不会先攻击它，攻击是符合逻辑的
        findMinDistance = int.MaxValue;
        // Only in SmashCage chapters, and only when pass 3 found nothing, the nearest visible cage
        // in front, measured by z distance alone, becomes the target.
        if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType == ChapterTargetType.SmashCage && autoAttackEnemyBiont == null)
        {
            var tempCages = Data.self.curCages;
            for (int i = 0; i < tempCages.Count; i++)
            {
                if (tempCages[i] && tempCages[i].GetBeInCamera() && !tempCages[i].isDead && CheckMonsterIsFront(tempCages[i]))
                {
                    float tDisZ = tempCages[i].myTF.position.z - myTF.position.z;
                    if (Mathf.Abs(tDisZ) < findMinDistance)
                    {
                        findMinDistance = Mathf.Abs(tDisZ);
                        autoAttackEnemyBiont = tempCages[i];
                    }
                }
            }
        }
        // Both targets are assigned only after every pass, so they may be null when nothing
        // qualifies.
        autoAttackBiont = tempBiont;
        autoAttackEnemy = autoAttackEnemyBiont;
    }
    bool CheckMonsterIsFront(Biont biont)
    {
        // Compares the target's root position with this body's centre. An equal z counts as in
        // front for either facing.
        if (IsLookRight) return biont.myTF.position.z >= bodyCenterV3.z;
        else return biont.myTF.position.z <= bodyCenterV3.z;
    }

    /// <summary>
    /// 子类实现，根据转向判定是往前或往后放技能
    /// </summary>
    public virtual void GetAttackDirection()
    {

    }
    /// <summary>
    /// 子类实现，枪口跟踪目标
    /// </summary>
    /// <param name="direction"></param>
    public virtual void SetGunRotation(Vector3 direction)
    {

    }

    /// <summary>
    /// Refuses the skill when a skill is already running, control is lost or the game has ended.
    /// From SpecialAttack or HardHurt, a skill is allowed only during skill teaching.
    /// </summary>
    public bool SetControlSkill(int i)
    {
        if (Data.self.IsPlayerInSkill || IsDisControl
            || curStateType == StateEnum.Skill || Data.self.isGameWin || Data.self.isGameOver)
            return false;
        if (curStateType == StateEnum.SpecialAttack || curStateType == StateEnum.HardHurt)
        {
            if (!PanelTeach.bePanelActive() || PanelTeach.self.teachEnum != TeachEnum.Teach_Skill)
                return false;
        }
        if (IsHaveSkillAnima)
        {
            SetState(StateEnum.SkillPre);
        }
        else SetState(StateEnum.Skill);
        // The shared in-skill flag is set whatever SetState decided. SetReceiveAttack ignores
        // damage while the flag is on.
        Data.self.IsPlayerInSkill = true;
        if (id == 4 || id == 5)
        {
            // Skill sounds play only when a driver is present. Ids 4 and 5 use skill2AC; the rest
            // use skill1AC.
            if (sheepObj) SoundEffectMgr.self.SetPlayEffectAC(sheepObj.GetComponent<Player>().skill2AC);
        }
        else
        {
            if (sheepObj) SoundEffectMgr.self.SetPlayEffectAC(sheepObj.GetComponent<Player>().skill1AC);
        }
        return true;
    }
    /// <summary>
    /// 显示技能图标
    /// </summary>
    /// <param name="IsUp">是否显示</param>
    void SetShowSkillMove(bool IsUp)
    {
        // Only id 4 computes a new goal: the height is TheCameraYArea × skillHigh, and z is the
        // distance from the body to a camera bound plus myTFWidth. Other ids reuse the last stored
        // goal, which starts at zero.
        float tz = 0;
        if (IsUp)
        {
            if (id == 4)
            {
                if (IsLookRight)
                {
                    tz = CameraMgr.self.AreaLeftPos[1] - myTF.position.z + myTFWidth;
                }
                else
                {
                    tz = myTF.position.z - CameraMgr.self.getCornersPos()[1].z + myTFWidth;
                }
                skillGoalPosV3 = new Vector3(0, CameraMgr.self.TheCameraYArea * skillHigh, tz);
                skillGoalRotateV3 = IsLookRight ? MyTFBody.eulerAngles : Vector3.zero;
            }
            // The body reaches the goal in 0.1 s. Lowering takes 0.05 s, after which every tween
            // on MyTFBody is killed.
            MyTFBody.DOLocalMove(skillGoalPosV3, 0.1f);
            MyTFBody.DOLocalRotate(skillGoalRotateV3, 0.1f);
        }
        else
        {
            MyTFBody.DOLocalMove(Vector3.zero, 0.05f);
            MyTFBody.DOLocalRotate(Vector3.zero, 0.05f).OnComplete(() =>
            {
                MyTFBody.DOKill();
            });
        }
    }
    /// <summary>
    /// 设置加金币
    /// </summary>
    /// <param name="num"></param>
    public void SetAddCoin(int num)
    {
        // A coin effect spawns at the body centre under SpawnParentTF.
        if (Data.self.CoinEffectObj)
            Data.self.objectPool.SetSpawn(Data.self.CoinEffectObj, bodyCenterV3, Quaternion.identity, SpawnParentTF);
    }
    /// <summary>
    /// 设置加怒气
    /// </summary>
    public void SetAddAnger()
    {
        // Below the max, the step is added without a clamp; at or above it, the value is set to
        // the max.
        if (curAngry < maxAngry) curAngry += angryAddWithCombo;
        else curAngry = maxAngry;
    }
    /// <summary>
    /// 被攻击
    /// </summary>
    /// <param name="attack">伤害</param>
    /// <param name="force">受力</param>
    /// <param name="isCrit">是否暴击</param>
    /// <param name="hurtType">伤害类型，决定角色被攻击效果</param>
    /// <param name="debuffTm">减益持续时长</param>
    /// <param name="isSetDeadLine">测试用</param>
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {

        // Hits during Skill or FlyAway are dropped before any other check.
        if (curStateType == Player.StateEnum.Skill || curStateType == Player.StateEnum.FlyAway)
            return;
        // Also dropped: hits on a dead body, zero or negative damage, hits after a win, while the
        // tank shows, in a trial level, under a shield, during a boss or rabbit camera intro, or
        // while a skill runs.
        if ((curHp <= 0 && isDead) || attack <= 0 || Data.self.isGameWin || isShowTank || IsShiYong || curShieldBuffTime > 0 || Data.self.BeBossComeCamera || Data.self.BeRabbitComeCamera || Data.self.IsPlayerInSkill)
        { return; }
        // In the first chapter, before any chapter is passed, damage becomes 0 once hp is at or
        // below 80%. With maxHp 100, a hit of 30 at hp 85 leaves 55, and every later hit does no
        // damage.
        if (GameDataSave.GetPassChapterI() < 0 && curHp * 1f / maxHp <= 0.8f && Data.self.selectChapterI == 0)
        {
            attack = 0;
        }

        // In direct-start mode hp never drops, so the death branch below is reached only when hp
        // is already zero or below.
        if (!Data.self.isDirectStart)
        {
            curHp -= attack;
        }
        // A surviving body gets the effect that matches the hurt type. Red shows every redBody
        // part.
        if (curHp > 0)
        {
            switch (hurtType)
            {
                case HurtType.Stun:
                    SetDebuff(HurtType.Stun, debuffTm);
                    break;
                case HurtType.Forzen:
                    SetDebuff(HurtType.Forzen, debuffTm);
                    break;
                case HurtType.SpecialHurt:
                    SetDebuff(HurtType.SpecialHurt, 0);
                    break;
                case HurtType.HardHurt:
                    SetDebuff(HurtType.HardHurt, 0);
                    break;
                case HurtType.Red:
                    for (int i = 0; i < redBody.Length; i++)
                    {
                        redBody[i].gameObject.SetActive(true);
                    }
                    break;
                case HurtType.Immobilize:
                    SetDebuff(HurtType.Immobilize, debuffTm);
                    break;
            }
        }
        else
        {
            // At zero hp, a car goes through SetDead and a rabbit goes to the Dead state. Other
            // role types get nothing here.
            if (curType == RoleType.T_Car)
                SetDead();
            else if (curType == RoleType.T_Rabbit)
                SetState(StateEnum.Dead);
        }
    }
    /// <summary>
    /// 设置主角死亡
    /// </summary>
    public virtual void SetDead()
    {
        // Does nothing while hp remains.
        if (curHp > 0)
            return;
        isDead = true;
        Data.self.SetEnemyTarget();
        if (curNormalAttack != null && curNormalAttack.gameObject.activeSelf)
            curNormalAttack.gameObject.SetActive(false);
        Data.self.BeBtnDisable = true;
        // The relive flow runs as a coroutine, after the attack object is hidden and the buttons
        // are disabled.
        StartCoroutine(SetDeadState());
    }
    /// <summary>
    /// 死亡后，弹出《是否复活界面》
    /// </summary>
    /// <returns></returns>
    IEnumerator SetDeadState()
    {
         // After 0.1 s the buttons are re-enabled and the relive panel opens, except in
         // direct-start mode, which only logs.
         yield return new WaitForSeconds(0.1f);
        Data.self.BeBtnDisable = false;
        if (Data.self.isDirectStart)
        {
            Debug.Log("主角死了，重新开始吧！");
        }        
        else
            PanelGameRelive.OpenPanel();
        //播放死亡语音
        if (sheepObj)
            SoundEffectMgr.self.SetPlayEffectAC(sheepObj.GetComponent<Player>().carNeededRepaireAC);
        else if (DeadAudio.Length > 0)
            SoundEffectMgr.self.SetPlayEffectAC(DeadAudio[Random.Range(0, DeadAudio.Length)]);
    }
    /// <summary>
    /// 胜利结算
    /// </summary>
    public void SetWinState()
    {
        // Move is one of the two states still accepted after a win. The Win state itself is set by
        // the coroutine once no skill is running.
        SetState(StateEnum.Move);
        StartCoroutine(StartWinState());
        // Winning turns on attraction, so remaining attract objects are pulled in.
        isAttract = true;
        for (int i = 0; i < Data.self.attracts.Count; i++)
        {
            Data.self.attracts[i].StartAttract(isAttract);
        }
    }
    IEnumerator StartWinState()
    {
        var tempWFS = new WaitForSeconds(0.1f);
        // Waits in 0.1 s steps until the skill state ends, because SetState would refuse Win while
        // in Skill.
        while (curStateType == StateEnum.Skill)
        {
            yield return tempWFS;
        }
        IsDisControl = true;
        if (sheep && sheepObj != null) sheep.SetStateType(Sheep.StateType.Win);
        SetState(StateEnum.Win);
        //6个结算时间音效
        if (sheepObj)
        {
            var sheepWinAC = sheepObj.GetComponent<Player>().winAC;
            if (sheepWinAC.Length > 0)
                SoundEffectMgr.self.SetPlayEffectAC(sheepWinAC[Random.Range(0, sheepWinAC.Length)]);
        }
        else if (winAC.Length > 0)
            SoundEffectMgr.self.SetPlayEffectAC(winAC[Random.Range(0, winAC.Length)]);
    }
    /// <summary>
    /// 复活
    /// </summary>
    public void SetRevive()
    {
        // Every revive increments the shared revive counter.
        StopCoroutine("SetDeadState");
        Data.self.curReviveNum++;
        // A car revives in place: effect, sound, SetInit, a 5 s shield, stun cleared, Move, driver
        // Idle and the HP bar shown.
        if (curType == RoleType.T_Car)
        {
            ReviveEffectTF.gameObject.SetActive(true);
            if (reviveAC.Length > 0)
                SoundEffectMgr.self.SetPlayEffectAC(reviveAC[Random.Range(0, reviveAC.Length)]);
            MyTFBody.gameObject.SetActive(true);
            SetInit();
            SetShieldBuff(5);
            Data.self.SetEnemyTarget();
            stunEffectTF.gameObject.SetActive(false);
            SetState(StateEnum.Move);
            if (sheep && sheepObj != null) sheep.SetStateType(Sheep.StateType.Idle);
            MyHPTF.SetActive(true);
        }
        else if (GetOffCar.beGetOffCar == false)
        {
            ReviveEffectTF.gameObject.SetActive(true);
            if (reviveAC.Length > 0)
                SoundEffectMgr.self.SetPlayEffectAC(reviveAC[Random.Range(0, reviveAC.Length)]);
            SetRotation(true);
            MyTFBody.gameObject.SetActive(true);
            SetInit();
            GameObject tempVe = Instantiate(GamePlayers.self.cars[Data.self.curCarI].gameObject, myTF.position, Quaternion.identity) as GameObject;
            // Car index 5 is a car-and-robot pair, so its playerCar becomes the player.
            if (Data.self.curCarI == 5)
                Data.self.CurPlayer = tempVe.GetComponent<Player_CarAndRobot>().playerCar;
            else
                Data.self.CurPlayer = tempVe.GetComponent<Vehicle>();
            Data.self.CurPlayer.sheep = this.transform.GetComponent<Sheep>();
            // Assigning sheepObj runs the setter, which removes the new car's upSpring parent.
            Data.self.CurPlayer.sheepObj = this.gameObject;
            Data.self.CurPlayer.SetShieldBuff(5);
            Data.self.CurPlayer.isComeEnd = true;
            Data.self.CurPlayer.SetState(StateEnum.Move);
            // Car 5 seats the driver at scale 0.8. Other cars use the driver entry whose driver
            // value equals curPlayerI + 1; for example, curPlayerI 2 matches the entry with value
            // 3. With no match, the driver is not re-parented.
            if (Data.self.curCarI == 5)
            {
                myTF.localScale = Vector3.one * 0.8f;
                myTF.SetParent(Data.self.CurPlayer.playerPos);
                myTF.localPosition = Vector3.zero;
            }
            else
            {
                var driverParentInfoLst = tempVe.GetComponent<Vehicle>().driverParentInfoLst;
                for (int i = 0; i < driverParentInfoLst.Count; i++)
                {
                    if (Data.self.curPlayerI + 1 == (int)driverParentInfoLst[i].driver)
                    {
                        myTF.localScale = driverParentInfoLst[i].localSize * Vector3.one;
                        myTF.SetParent(Data.self.CurPlayer.playerPos);
                        myTF.localPosition = Vector3.zero;
                        myTF.localRotation = Quaternion.Euler(Vector3.zero);
                        break;
                    }
                }
            }
            // The driver's own physics is frozen so it rides with the vehicle. Disabling this
            // component stops its Update, while Sheep takes over.
            thisRigidbody.useGravity = false;
            thisRigidbody.isKinematic = true;
            myTF.eulerAngles = Vector3.zero;
            thisRigidbody.velocity = Vector3.zero;
            this.enabled = false;
            transform.GetComponent<Sheep>().enabled = true;
            Data.self.SetEnemyTarget();
            CameraMgr.self.SetFollowTarget(Data.self.CurPlayer.myTF);
            // If the driver was on a platform, the new vehicle is attached to that same platform.
            if (isOnPlane)
                Data.self.CurPlayer.SetAboutPlane(isOnPlane, elevatorMove);
        }
        else
        {
            // In the remaining case the body revives in place, like a car.
            ReviveEffectTF.gameObject.SetActive(true);
            if (reviveAC.Length > 0)
                SoundEffectMgr.self.SetPlayEffectAC(reviveAC[Random.Range(0, reviveAC.Length)]);
            MyTFBody.gameObject.SetActive(true);
            SetInit();
            SetShieldBuff(5);
            Data.self.SetEnemyTarget();
            stunEffectTF.gameObject.SetActive(false);
            SetState(StateEnum.Move);
            if (sheep && sheepObj != null) sheep.SetStateType(Sheep.StateType.Idle);
            MyHPTF.SetActive(true);
        }
    }
    /// <summary>
    /// 开启无敌Buff
    /// </summary>
    /// <param name="shieldBuffTime"></param>
    public void SetShieldBuff(float shieldBuffTime)
    {
        // SetCheckData counts this down and hides the effect at zero.
        curShieldBuffTime = shieldBuffTime;
        shieldBuffEffectTF.gameObject.SetActive(true);
    }
    /// <summary>
    /// 设置减益
    /// </summary>
    /// <param name="hurtType">减益类型</param>
    /// <param name="DebuffTm">持续时间对摄影机镜头有影响</param>
    private void SetDebuff(HurtType hurtType, float DebuffTm)
    {
        switch (hurtType)
        {
            // The stun duration goes into debuffTm, not curStunTime.
            case HurtType.Stun:
                debuffTm = DebuffTm;
                SetState(StateEnum.Stun);
                UIDebuff.SetUIDebuff(myTF, UIDebuff.DebuffType.眩晕, 0);
                break;
            // Frozen has no effect here.
            case HurtType.Forzen:
                break;
            case HurtType.SpecialHurt:
                // A stronger hit cancels an ongoing stun first, because SetCheckData only ends a
                // stun while the state is Stun.
                if (curStunTime > 0 && curStateType == StateEnum.Stun)
                {
                    if (sheep && sheepObj != null) sheep.SetStateType(Sheep.StateType.Idle);
                    stunEffectTF.gameObject.SetActive(false);
                    IsDisControl = false;
                }
                SetState(StateEnum.SpecialHurt);
                break;
            case HurtType.HardHurt:
                if (curStunTime > 0 && curStateType == StateEnum.Stun)
                {
                    if (sheep && sheepObj != null) sheep.SetStateType(Sheep.StateType.Idle);
                    stunEffectTF.gameObject.SetActive(false);
                    IsDisControl = false;
                }
                // The knock-up effect is optional.
                if (HardHurtEffectTF)
                    HardHurtEffectTF.gameObject.SetActive(true);
                SetState(StateEnum.HardHurt);
                break;
        }
    }
    /// <summary>
    /// 每一关的进入时间线不是通过Awake唤醒与创建实例化，在切换Player对象时，要注意。
    /// </summary>
    public virtual void OnDisable()
    {
        // Hides the bar, stops the attack and turns colliders and gravity off. OnEnable turns them
        // back on.
        if (MyHPTF) MyHPTF.SetActive(false);
        if (curNormalAttack != null)
            curNormalAttack.gameObject.SetActive(false);
        isAttack = false;
        thisBoxCollider.enabled = false;
        thisCapsuleCollider.enabled = false;
        thisRigidbody.useGravity = false;
        myAnimator.SetFloat("Forward", 0);
        // Calls SetAnimParam directly, skipping SetState's rules, so the body is always in Move
        // when it is enabled again.
        SetAnimParam(StateEnum.Move); 
    }
    /// <summary>
    /// 教学提示界面
    /// </summary>
    public void SetTeach()
    {
        // Endless mode skips teaching, announces the player's arrival and starts the task
        // animation.
        if (Data.self.endlessMode)
        {
            EndLessModeMgr.Instance.SetPlayerComeIn();
            GamePanel.self.setStartTaskAni();
            return;
        }
        switch (Data.self.selectChapterI)
        {
            case 0:
                // When OpenPanel returns false, the task animation starts at once.
                if (!PanelTeach.OpenPanel(TeachEnum.Teach_Move, GamePanel.self.moveControl.transform, Data.self.selectChapterI))
                    GamePanel.self.setStartTaskAni();
                break;
            case 1:
                // The summon lesson points at member button 0, or at button 5 when curPlayerI is
                // 5.
                Transform temp = GamePanel.self.memberUseControl.memberBtnList[0].transform;
                if (Data.self.curPlayerI == 5)
                {
                    temp = GamePanel.self.memberUseControl.memberBtnList[5].transform;
                }
                if (!PanelTeach.OpenPanel(TeachEnum.召唤伙伴, temp, Data.self.selectChapterI))
                    GamePanel.self.setStartTaskAni();
                break;
            default:
                GamePanel.self.setStartTaskAni();
                break;
        }
    }

    #region ElevatorMove周边

    /// <summary>
    /// 是否已在ElevatorMove上
    /// </summary>
    public bool isOnPlane
    {
        set
        {
            // Only consistent values are stored: false only while elevatorMove is null, true only
            // while it is set. For example, with a platform still assigned, setting false is
            // ignored. SetAboutPlane therefore sets elevatorMove before true and clears it before
            // false.
            if ((elevatorMove == null && !value) || (elevatorMove != null && value != false))
                mIsOnPlane = value;
        }
        get { return mIsOnPlane; }
    }
    /// <summary>
    /// 设置是否在载具上
    /// </summary>
    public void SetAboutPlane(bool isEnter, ElevatorMove move)
    {
        if (isEnter)
        {
            elevatorMove = move;
            isOnPlane = true;
            thisRigidbody.useGravity = true;
            // worldPositionStays is true, so joining or leaving the platform does not move the
            // body.
            myTF.SetParent(move.myTF, true);
        }
        else
        {
            // Velocity is cleared when stepping off.
            thisRigidbody.velocity = Vector3.zero;
            elevatorMove = null;
            isOnPlane = false;
            thisRigidbody.useGravity = true;
            myTF.SetParent(null, true);
        }

        // Cat Rabbit
        for (int i = 0; i < RabbitMgr.Instance.rabbitList.Count; i++)
        {
            // Every summoned rabbit follows the same on-platform change.
            RabbitMgr.Instance.rabbitList[i].SetOnPlane(isEnter);
        }
    }

    #endregion

    public override bool GetIsCanUpdate()
    {
        // Returns true only while the Animator is really playing the named clip: SpecialAttack for
        // a rabbit, or Skill for any type.
        if (curType == RoleType.T_Rabbit)
        {
            if (curStateType == StateEnum.SpecialAttack)
            {
                AnimatorStateInfo asInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
                if (asInfo.IsName("SpecialAttack"))
                {
                    return true;
                }
            }
        }
        if (curStateType == StateEnum.Skill)
        {
            AnimatorStateInfo asInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (asInfo.IsName("Skill"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 距离近时，显示
    /// </summary>
    /// <param name="isActive"></param>
    public virtual void SetWaitSheep(bool isActive)
    {
        // Enabling this Player disables its Sheep, and the reverse. The sheep is flipped only when
        // it matches isActive, so it ends as !isActive.
        GetComponent<Player>().enabled = isActive;
        if (sheep != null && sheep.enabled == isActive)
            sheep.enabled = !isActive;
        if (MyHPTF != null)
        {
            MyHPTF.SetActive(isActive);
        }
        else
        {
            // If no bar exists, one is spawned under this transform, bound, then shown or hidden.
            MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity, myTF);
            SetHpInit();
            MyHPTF.SetActive(isActive);
        }
    }
    public virtual bool AddHp(int add, GameObject obj)
    {

        // Returns false at full hp or at zero hp or below.
        if (curHp == maxHp)
        {
            return false;
        }
        if (curHp <= 0)
        {
            return false;
        }
        // Healing is clamped to the missing hp. At maxHp 100 and hp 90, adding 25 heals 10.
        if (curHp + add >= maxHp)
        {
            add = maxHp - curHp;
        }
        UIDebuff.SetUIDebuff(myTF, UIDebuff.DebuffType.治疗, add);
        curHp += add;
        // The heal effect object is spawned as a child of this transform.
        Data.self.objectPool.SetSpawn(obj, myTF.position, Quaternion.identity, myTF);
        return true;
    }
    /// <summary>
    /// 播放攻击动画后，处理攻击逻辑
    /// </summary>
    public virtual void GetAttackI()
    {

    }
    /// <summary>
    ///特殊攻击
    /// </summary>
    public virtual void CarDead()
    {

    }
    /// <summary>
    /// 变身判断
    /// </summary>
    void CheckTransform()
    {
        // Skipped with no start point, before the start point's car marker while it is active, or
        // with no driver.
        if (Data.self.curStartPoint == null || (transform.position.z < Data.self.curStartPoint.carTra.position.z && Data.self.curStartPoint.gameObject.activeSelf) || sheepObj == null)
            return;
        if (TransformRobotAni && TransformRobotAni.gameObject.activeSelf)
            TransformRobotAni.UpdateLogic();
        if (BePlayerTransform && BeTransformRobot)
        {
            // Counts the time spent standing still in Move toward SpecialIdle.
            if (curStateType == StateEnum.Move && !isMove)
            {
                curSpecialPoseDelayTM += Tool.deltaTime;
                if (curSpecialPoseDelayTM >= MaxSpecialPoseDelayTM)
                {
                    SetState(StateEnum.SpecialIdle);
                }
            }
        }
        else if (BePlayerTransform && !BeTransformRobot)
        {
            // A dead body, or one showing the tank, does not start the transform.
            if (isDead || isShowTank)
                return;
            // Starts the transform once the cooldown is full, latched so it starts only once.
            if (curTransformCD >= MaxTransformCD && !BeTransformRobotAni)
            {
                StartCoroutine(SetTransformRobot(true));
                BeTransformRobotAni = true;
            }
        }
    }
    /// <summary>
    /// 变身汽车
    /// </summary>
    /// <param name="beStart"></param>
    /// <returns></returns>
    public IEnumerator SetTransformRobot(bool beStart)
    {
        if (beStart)
        {
            // The HP bar is hidden and control is removed for the transform.
            MyHPTF.SetActive(false);
            SetState(StateEnum.Transform);
            isDisControl = true;
            for (int i = 0; i < aniCarTFs.Length; i++)
                aniCarTFs[i].gameObject.SetActive(true);

            // The driver is detached and one frame is awaited before the robot's seat list is
            // read.
            sheepObj.transform.SetParent(null);
            yield return new WaitForEndOfFrame();
            var driverParentInfoLst = (Player_CarAndRobot.self.playerRobort as Vehicle).driverParentInfoLst;
            for (int i = 0; i < driverParentInfoLst.Count; i++)
            {
                // The seat entry is matched the same way as in SetRevive, by curPlayerI + 1. Both
                // the driver and playerPos1 take its size, and playerPos1 takes its rotation.
                if (Data.self.curPlayerI + 1 == (int)driverParentInfoLst[i].driver)
                {
                    sheepObj.transform.localScale = driverParentInfoLst[i].localSize * Vector3.one;
                    playerPos1.transform.localScale = driverParentInfoLst[i].localSize * Vector3.one;
                    playerPos1.transform.localRotation = Quaternion.Euler(driverParentInfoLst[i].localRot);

                    break;
                }
            }
            sheepObj.transform.SetParent(playerPos1);
            sheepObj.transform.localPosition = Vector3.zero;
            sheep.transform.localRotation = Quaternion.Euler(Vector3.zero);

            // Robot parts appear 0.1 s later.
            StartCoroutine(ShowRobot());
            if (TransformRobotAni)
                TransformRobotAni.gameObject.SetActive(true);
            // The scale keeps the current mirroring: a negative x while facing left.
            MyTFBody.DOScale(new Vector3(IsLookRight ? initScale_Robot.x : -initScale_Robot.x, initScale_Robot.y, initScale_Robot.z), 0.5f);
            if (SoundEffectMgr.self.E_TransformRobot)
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TransformRobot);

            // The shadow is hidden, if there is one.
            if (shadowTF)
                shadowTF.gameObject.SetActive(false);
        }
        else
        {
            // The end branch returns to Move and leaves the robot parts showing and the car parts
            // hidden.
            SetState(StateEnum.Move);
            for (int i = 0; i < aniCarTFs.Length; i++)
                aniCarTFs[i].gameObject.SetActive(beStart);
            for (int i = 0; i < aniRobotTFs.Length; i++)
                aniRobotTFs[i].gameObject.SetActive(!beStart);
        }
    }
    IEnumerator ShowRobot()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < aniRobotTFs.Length; i++)
            aniRobotTFs[i].gameObject.SetActive(true);
    }

    //初始化
    public void SetBodyScale(Vector3 scale)
    {
        // Sets MyTFBody's scale directly. SetRotation mirrors it by negating x.
        MyTFBody.localScale = scale;
    }

    //无限模式使用的位置计算
    public void StartEndlessModePosCalculation()
    {
        // Records the current z as the start of endless-mode distance.
        EndLessModeMgr.Instance.curPlayerDis = transform.position.z;
    }
    //无限模式使用的位置计算
    public float GetPlayerMoveDis()
    {
        // Distance travelled since the recorded start. It is negative when the body is behind it.
        return (transform.position.z - EndLessModeMgr.Instance.curPlayerDis);
    }
    /// <summary>
    /// 杀手的攻击音效
    /// </summary>
    public void SetTryAudioClip()
    {
        // Only for curPlayerI 4: three clips are chained through nested Tool.SetCoroutine calls,
        // passed 1.4 then 1.1. The last clip comes with a screen shake.
        if (Data.self.curPlayerI == 4)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_T5_Try);
            Tool.SetCoroutine(this, () =>
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_T5_Hand);
                Tool.SetCoroutine(this, () =>
                {//砸地面音效
                    SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_T5_Foot);
                    CameraMgr.self.shakeScreen(ShakeType.shakeType1); //主角攻击屏幕震动
                }, 1.1f);
            }, 1.4f);
        }
    }

    #region Boos关 技能动画
    /// <summary>
    /// BOOS关激光动画
    /// </summary>
    /// <param name="tra"></param>
    public void StartBossSkillMove(Transform tra)
    {
        // A dead body ignores the boss skill move.
        if (isDead)
        {
            return;
        }
        // Update then only pins the body to the given transform, and control stays off until
        // EndBossSkillMove.
        isBossSkillMove = true;
        bossSkillMoveTra = tra;
        IsDisControl = true;
    }
    public void EndBossSkillMove()
    {
        isBossSkillMove = false;
        // Puts MyTFBody back at the local origin, undoing the pinning, and returns control.
        MyTFBody.localPosition = Vector3.zero;
        MyTFBody.localRotation = Quaternion.Euler(Vector3.zero);
        IsDisControl = false;
    }

    public bool BeBossSkillMove()
    {
        return isBossSkillMove;
    }
    void DoBossSkillMove()
    {
        // Copies the world position each frame; rotation is left alone.
        MyTFBody.position = bossSkillMoveTra.position;
    }
    #endregion
    #region 兔子  
    /// <summary>
    /// 角色召唤兔子
    /// </summary>
    public bool SummonRabbit(int rbId)
    {
        // When the rabbit count is at its limit, a tip is shown and nothing is summoned.
        if (RabbitMgr.Instance.rabbitList.Count >= RabbitMgr.Instance.maxNum)
        {
            GamePanel.self.memberUseControl.SetShowTip(true);
            return false;
        }
        // Cannot summon while already summoning or transforming.
        if (curStateType == StateEnum.Summon || curStateType == StateEnum.Transform)
        {
            return false;
        }
        // In busy states, or when dead, the rabbit is summoned at once with no Summon animation
        // and no state change.
        if (curStateType == StateEnum.SpecialAttack
         || curStateType == StateEnum.SpecialHurt
         || curStateType == StateEnum.HardHurt
         || curStateType == StateEnum.Skill
         || curStateType == StateEnum.SkillPre
         || curStateType == StateEnum.SkillEnd
         || curStateType == StateEnum.Board
         || curStateType == StateEnum.BoardLoop
         || curStateType == StateEnum.BoardEnd
         || isDead)
        {
            Data.self.objectPool.SetSpawn(Data.self.summonEffect, myTF.position, Quaternion.identity);
            Summon(rbId);
            return true;
        }

        // Otherwise the Summon state is entered and the id is stored, and the parameterless Summon
        // uses that id. A car also plays the driver's summon pose.
        Data.self.objectPool.SetSpawn(Data.self.summonEffect, myTF.position, Quaternion.identity);
        if (curType == RoleType.T_Car)
            sheep.SetStateType(Sheep.StateType.Summon);
        SetState(StateEnum.Summon);
        rabbitNeedSummonId = rbId;
        return true;
    }
    /// <summary>
    /// 召唤兔子
    /// </summary>
    public void Summon()
    {
        // When RabbitMgr returns no rabbit, nothing happens and the driver is not reset to Idle.
        GameObject rbObj = RabbitMgr.Instance.SummonRabbit(rabbitNeedSummonId);
        if (rbObj == null)
        {
            return;
        }
        var rb = rbObj.GetComponent<RabbitBase>();
        // Rabbits that show directly get a birth effect at their born position and appear 0.5 s
        // later through ShowRabbit.
        if (rb.isDirectShow && rb.bornEffect != null)
        {
            Data.self.objectPool.SetSpawn(rb.bornEffect, RabbitMgr.Instance.GetBornPos(rb.id, rb).myTransform.position, Quaternion.identity);
            StartCoroutine(ShowRabbit(rbObj, rabbitNeedSummonId));
        }

        // A car's driver goes back to Idle after the summon.
        if (curType == RoleType.T_Car)
            sheep.SetStateType(Sheep.StateType.Idle);
    }
    /// <summary>
    /// 召唤兔子
    /// </summary>
    public void Summon(int mid)
    {
        // Same as the parameterless version, but with an explicit id and no driver reset.
        GameObject rbObj = RabbitMgr.Instance.SummonRabbit(mid);
        if (rbObj == null)
        {
            return;
        }
        var rb = rbObj.GetComponent<RabbitBase>();
        if (rb.isDirectShow && rb.bornEffect != null)
        {
            Data.self.objectPool.SetSpawn(rb.bornEffect, RabbitMgr.Instance.GetBornPos(rb.id, rb).myTransform.position, Quaternion.identity);
            StartCoroutine(ShowRabbit(rbObj, mid));
        }
    }
    /// <summary>
    /// 兔子跳出来
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowRabbit(GameObject obj, int m_id)
    {
        // Activates the rabbit after the delay, then plays the first-arrival sequence for that id.
        yield return new WaitForSeconds(0.5f);
        obj.SetActive(true);
        RabbitMgr.Instance.PlayFirstRabbitComeIn(m_id);
    }

    /// <summary>
    /// 添加主副驾驶属性加成
    /// </summary>
    public void AddAttribute()
    {
        // Re-applies the stored bonus only when one was recorded for this player index and that
        // player has at least one rabbit.
        if (RabbitMgr.Instance.attributeAdded && RabbitMgr.Instance.playerId == Data.self.curPlayerI)
        {
            if (RabbitMgr.Instance.GetRabbitNum(Data.self.curPlayerI) > 0)
            {
                var hp = RabbitMgr.Instance.playerHpAdd;
                var attack = RabbitMgr.Instance.playerAttackAdd;
                // The bonus is a fraction of current hp and attack, truncated to int. For example,
                // hp 205 with 0.15 gives 30.75, which adds 30. Max hp is not raised, so curHp can
                // exceed maxHp.
                curHp += (int)(curHp * hp);
                curAttackVal += (int)(curAttackVal * attack);
            }
        }
    }
    /// <summary>
    /// 添加主副驾驶属性加成
    /// </summary>
    public void AddAttribute(float hp, float attack)
    {
        // Only the first call records and applies the bonus; later calls return.
        if (RabbitMgr.Instance.attributeAdded)
            return;

        RabbitMgr.Instance.playerId = id;
        RabbitMgr.Instance.playerHpAdd = hp;
        RabbitMgr.Instance.playerAttackAdd = attack;
        curHp += (int)(curHp * hp);
        curAttackVal += (int)(curAttackVal * attack);
        RabbitMgr.Instance.attributeAdded = true;
    }
    #endregion

    #region 更换BOSS车
    [HideInInspector]
    public Transform endTarget;
    [HideInInspector]
    public BossRobot_Stage2 bossCar;
    /// <summary>
    /// While true, Update runs only the move-to-boss-car sequence.
    /// </summary>
    [System.NonSerialized]
    public bool isChangeBossCar = false;
    public AudioClip jumpToRobotAC;
    /// <summary>
    /// Set by the delayed callback in ChangeBossCar. Until then, Update waits and does nothing.
    /// </summary>
    bool beStartMoveToBoss = false;
    public void ChangeBossCar(Transform tar,BossRobot_Stage2 boss)
    {
        // Buttons are disabled while control stays on, so Update's scripted SetControlMove calls
        // still move the body.
        isChangeBossCar = true;
        endTarget = tar;
        bossCar = boss;
        IsDisControl = false;
        Data.self.BeBtnDisable = true;
        beStartMoveToBoss = false;
        // Tool.SetCoroutine is passed 2 to set the flag that lets Update begin the approach.
        Tool.SetCoroutine(this, ()=> {
            beStartMoveToBoss = true;
        },2);
        UiMgr.self.getBossRobotDialog.SetShow(4,this.transform);
    }
    void DoMoveToBossCar()
    {
        // Instantiates the change-car path prefab from Resources at the body's position.
        var obj = Instantiate(Resources.Load("Car/ChangeCarPath")) as GameObject;
        obj.transform.position = myTF.position;
        Spring sp = obj.GetComponentInChildren<Spring>();
        UiMgr.self.getBossRobotDialog.SetShow(5,this.transform);
        // The path's Spring is told to move the player through a Tool.SetCoroutine call passed 2.
        Tool.SetCoroutine(this, ()=>{
            sp.SetPlayerMove();
        },2);
        SoundEffectMgr.self.SetPlayEffectAC(jumpToRobotAC);
    }
    #endregion

    #region 吸塑
    /// <summary>
    /// Radius within which attract objects are pulled each check.
    /// </summary>
    float attractR = 15f;
    bool isAttract;
    /// <summary>
    /// Tool.time of the next allowed attract check.
    /// </summary>
    float checkTm;
    void Attract()
    {
        // Every attract object within attractR is pulled toward the body.
        for (int i = 0; i < Data.self.attracts.Count; i++)
        {
            if(Vector3.Distance(myTF.position,Data.self.attracts[i].GetPos()) <= attractR)
            {
                Data.self.attracts[i].SetBeAttract();
            }
        }
        // Remembers that attract objects were present during this attraction.
        if(Data.self.attracts.Count > 0 && !haveCoin)
        {
            haveCoin = true;
        }

        // When the list is empty, attraction switches off, and if objects had been present,
        // coinAudio plays once and the memory is cleared.
        if(Data.self.attracts.Count == 0)
        {
            isAttract = false;
            if(haveCoin && coinAudio)
            {
                SoundEffectMgr.self.SetPlayEffectAC(coinAudio);
                haveCoin = false;
            }
        }
    }
    public AudioClip coinAudio;
    bool haveCoin;
    void CheckAttract()
    {
        // Does nothing until attraction is switched on by X or by SetWinState.
        if(!isAttract)
        {
            return;
        }

        // Limited by checkCD (0.1 s), so Attract runs at most about ten times a second.
        if(Tool.time >= checkTm)
        {
            checkTm = Tool.time + checkCD;
            Attract();
        }
    }
    #endregion
}
