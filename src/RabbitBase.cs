/*
 * Drives a companion rabbit that follows the current player, picks the nearest enemy and fights
 * it. OnEnable binds the player, rebuilds stats from the level-based property tables, spawns a
 * pooled HP bar, claims a born point from RabbitMgr and enters Come, or enters Move when
 * SetDirectBorn was called first. Each Update then returns early while standing by or while the
 * player's car is being changed; otherwise it re-picks a target, starts SpecialAttack once enough
 * hits have built up, and counts down the HP bar's display time. Every state change goes through
 * SetState, which first runs exit logic for the old state and then has SetAnimParam write the enum
 * value to the Animator.
 */
using System;
using DG.Tweening;
using LitJson;
using UnityEngine;

public class RabbitBase : Biont {
    /// <summary>
    /// SetAnimParam writes these values to the Animator integer "StateI", so renumbering a member
    /// changes which animation plays; Back is pinned to 7 and the members after it count on from
    /// there.
    /// </summary>
    public enum StateEnum {
        None, // 0
        Come, // 1
        Show, // 2
        Idle, // 3
        IdleSpecial, // 4
        Move, // 5
        Back = 7, // 7
        Attack, // 8
        SpecialAttack, // 9
        Death, // 10
        Win, // 11
        Fly, // 12
        Hurt, // 13
        Stun, // 14
        AttackEnd,//15
        DeadMid,//16
        DeadEnd,//17
        WinPre,//18

    }

    /// <summary>
    /// 相距角色距离大于该值，兔子加速跑向角色
    /// </summary>
    private const float moveToPlayerLimit = 2f;

    #region public

    /// <summary>
    /// Only SetAnimParam assigns this, after SetState has read it to run exit logic for the state
    /// being left; SetInit resets it to None.
    /// </summary>
    [NonSerialized]
    public StateEnum curStateType;

    public int id;
    [CNName("蒙皮transform")]
    public Transform MyTFBody;

    [CNName("这个值不要管")]
    public int distanceWithHero;

    [NonSerialized]
    public float moveTargetDis;

    // 标记是否是飞行物体
    public bool isSky;

    // 出生特效
    public GameObject bornEffect;

    // 和角色距离过大时，增加的速度
    private float curMoveSpeed;

    // 后退速度
    [CNName("后退速度")]
    public float backMoveSpeed;

    // 前进速度
    [CNName("前进速度")]
    public float moveSpeed;

    // 跑向怪物速度
    [CNName("跑向怪物速度")]
    public float toAttackSpeed;

    // 是否直接出现
    [CNName("直接出现")]
    public bool isDirectShow;

    // 进场时和出生点的相对距离
    [CNName("进场时和出生点的相对距离")]
    public float enterPosZ;

    // 允许距离主角的最大距离
    [CNName("允许距离主角的最大距离")]
    public float maxDisFormPlayer;

    // 攻击距离
    [CNName("攻击距离")]
    public float canAttackDis;

    // 攻击视野范围
    [CNName("攻击视野")]
    public float foundMonsterDis;
    // 需要ChangeSceneLock组件锁定场景
    [NonSerialized]
    public bool isNeedToLockScene;

    // 死亡特效
    [CNName("死亡特效")]
    public GameObject deadEffect;

    // 死亡音效
    [CNName("死亡音效")]
    public AudioClip deadAudioClip;

    /// <summary>
    /// Played on a hard hurt or on any hurt while in fly mode, and held back by isCanPlayHurtAC for
    /// hurtAcCD seconds after each play.
    /// </summary>
    public AudioClip greatHurtAudio;

    public float hurtAcCD;
    /// <summary>
    /// Gate for greatHurtAudio: it is cleared when the clip plays, and a coroutine sets it again
    /// after hurtAcCD.
    /// </summary>
    private bool isCanPlayHurtAC;

    public AudioClip skillAudioClip;

    // 生命条，处理UI高度
    public float BloodBarHeight;

    /// <summary>
    /// Pooled HP bar, spawned in SetInit and returned to the pool in OnDisable; a new one is
    /// spawned if the pooled bar's WorldBiont no longer points at this rabbit.
    /// </summary>
    [NonSerialized]
    public GameObject MyHPTF;
    // 血量警告比例
    [Range(0, 1)]
    public float HpWarningNum = 0.2f;

    // 普通攻击动画对象
    public GameObject normalAttack;
    // 攻击间隔
    [CNName("攻击间隔")]
    public float perShootTime;
    // 单次攻击持续时间
    [CNName("单次攻击持续时间")]
    public float shootDuration;

    // 计时
    [NonSerialized]
    public float shootTm;
    // 发射多少次发射子弹点记录
    public int ShootNumToMissile;
    // 当前选择发射点
    public GameObject[] shootpoint;

    #endregion

    #region 状态时候内部需要的值

    /// <summary>
    /// Set to Tool.time + perShootTime whenever SetState leaves Attack; SetInit resets it to 0.
    /// </summary>
    [NonSerialized]
    public float attackTm;

    /// <summary>
    /// Progress toward ShootNumToMissile: it grows with each bullet hit (AddAnger) and each entry
    /// into Attack, and goes back to 0 when SpecialAttack fires.
    /// </summary>
    private int attackTimes;
    #endregion

    /// <summary>
    /// Rebuilt every Update by FindAttackTarget; bullets read it live to test for hits.
    /// </summary>
    [NonSerialized]
    public Biont curAttackEnemy;

    //计时返回到原本角色
    [CNName("特殊攻击")] public SpecialAttack specialAttack;

    //能控制技能的兔子多久能解除技能的时间
    public float ContrlSkillCanMoveTime;

    public bool IsLookRight {
        get {
            // A forward exactly at right angles to world +z gives a dot of 0, which still counts
            // as looking right. Reading the property also refreshes the cached field.
            isLookRight = Vector3.Dot(myTF.forward, Vector3.forward) >= 0;
            return isLookRight;
        }
    }

    private bool isLookRight;
    public float distoboss = 0;
    //标记兔子的待机状态
    private bool isStandBy;

    /// <summary>
    /// While true, Update returns at once; SetInit sets it, and only the direct-born path in
    /// OnEnable clears it.
    /// </summary>
    public bool IsStandBy {
        get { return isStandBy; }
        set { isStandBy = value;}
    }

    

    /// <summary>
    /// Shown by SetTurnRed when hurt; in the code here only SetInit hides them again.
    /// </summary>
    public GameObject[] redBody;

    [NonSerialized]
    public int level;
    [NonSerialized]
    public float ang;
    [NonSerialized]
    public Player player;
    [NonSerialized]
    public Vector3 shootTargetPos;
    #region private
    /// <summary>
    /// Collider centre times the x scale, added to the position to give bodyCenterV3 in fly mode.
    /// </summary>
    private Vector3 capsuleColliderCenterV3;
    //自身刚体
    private Rigidbody thisRigidbody;

    #endregion

    /// <summary>
    /// The born-point transform given by GetBornPos; it is the rabbit's home position for entry and
    /// for DoMove.
    /// </summary>
    public Transform moveTar;
    //是否移动完成目标点标记
    [NonSerialized]
    public Tween moveTween;
    

    // 消减比率
    [CNName("消减比率")]
    public float rate;
    // 转向角度
    [NonSerialized]
    public Quaternion lookQua;

    /// <summary>
    /// Per-id multipliers from RabbitMgr: hpRate scales HP, specialNum scales the anger threshold
    /// and attackRate scales GetDamage.
    /// </summary>
    [HideInInspector]
    public RabbitNumRate rateData;
    /// <summary>
    /// Set by SetDirectBorn before activation and used up by the next OnEnable, which then skips
    /// the Come entry.
    /// </summary>
    private bool tempDirectBorn;
    #region unity API
    private void Awake() {
        myTF = transform;
        myAnimator = GetComponentInChildren<Animator>();
        thisRigidbody = GetComponent<Rigidbody>();
        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        // Only the x scale is used; for example a centre of (0,1,0) at scale x 2 gives (0,2,0).
        capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
        myTFWidth = thisCapsuleCollider.radius;

        // Keeps distoboss above 8 and below canAttackDis. With canAttackDis 12, a value of 5 or 15
        // becomes 12, while 10 stays 10.
        if (distoboss <=8 || distoboss >=canAttackDis ) {
            distoboss = canAttackDis;
        }
        // myTFWidth always leaves Awake as 6.6 whatever the collider radius; DoMove subtracts it
        // from z when checking the camera door.
        myTFWidth = 6.6f;

        isFly = false;
    }
    // 隐藏飞行时需要显示的物体
    public GameObject[] flyNeedHide;
    public GameObject[] showNeedHide;
    // 增加兔子血池百分比
    [CNName("给对应角色增加的血量百分比")]
    public float sheepAddHp;
    [CNName("给对应角色增加的攻击百分比")]
    public float sheepAddAttack;
    // 兔子血条显示时间
    public float showHpTime;
    private float mShowHpTm;
    public virtual void OnEnable() {
        // The rabbit is detached first so the placement below uses world space; it is only
        // re-parented at the end if the player is on a plane.
        myTF.SetParent(null);
        SetPlayerTarget(Data.self.CurPlayer);
        // SetInit must run before GetBornPos and placement, because it reloads the HP, the rate
        // data and the standby flag for this id.
        SetInit();
        // 获取配置场景时，从手势区域进入，出生位置信息
        GetBornPos();
        // 进出出生动画，需要自动缩放比率无效，置为一
        myTF.localScale = Vector3.one;
        // The direct-born path puts the rabbit on its born point and moves at once; the other path
        // starts enterPosZ away along z and plays Come.
        if(tempDirectBorn){
            transform.position = moveTar.position;
            tempDirectBorn = false;
            isStandBy = false;
            SetState(StateEnum.Move);
            RabbitMgr.Instance.PlayFirstRabbitComeIn(id);
        }else {
            if (isDirectShow) {
                transform.position = moveTar.position + new Vector3(0, 0, enterPosZ);
                SetState(StateEnum.Come);
            }
            else {
                transform.position = moveTar.position + new Vector3(0, 0, enterPosZ);
                SetState(StateEnum.Come);
            }
        }

        // Registers the rabbit with the manager, then asks Data to refresh enemy targeting now
        // that another target exists.
        RabbitMgr.Instance.rabbitList.Add(this);
        Data.self.SetEnemyTarget();
        // 兔子对应阴影显现
        if (shadowTF) shadowTF.gameObject.SetActive(true);
        for (int i = 0; i < flyNeedHide.Length; i++) {
            flyNeedHide[i].SetActive(true);
        }
        // 初始化血池
        if (RabbitMgr.Instance.GetRabbitNum(id) == 1 && Data.self.curPlayerI == id) {
            // Only when this is the sole rabbit with this id, and that id matches the selected
            // player index, does the rabbit record itself as playerId and add
            // sheepAddHp/sheepAddAttack to the player.
            RabbitMgr.Instance.playerId = id;
            Data.self.CurPlayer.AddAttribute(sheepAddHp, sheepAddAttack);
        }
		if (Data.self.CurPlayer.isOnPlane) {
			// Passing true keeps the world position, so the rabbit then rides along with the
			// elevator.
			myTF.SetParent(Data.self.CurPlayer.elevatorMove.myTF, true);
		}
    }

    public virtual void SetInit() {
        // Resets the per-life flags so a pooled rabbit starts clean each time it is enabled.
        BeInvincible = false;
        curAttackEnemy = null;
        IsStandBy = true;
        isDead = false;
        isFly = false;
        attackTm = 0f;
        curStateType = StateEnum.None;
        rateData = RabbitMgr.Instance.GetRateData(id);
        level = GameDataSave.GetRabbitLevel(id);
        // HP grows by HpAddWithLevel up to level 10 and by HpAddWithLevel2 after that. Example:
        // BaseHp 100, add 10, add2 5, level 12 gives 100 + 100 + 10 = 210. Each property is cut to
        // an int before it is multiplied.
        if (level <= 10)
        {
            curHp = (int)Data.self.RabbitPropertys[id].BaseHp + (int)Data.self.RabbitPropertys[id].HpAddWithLevel * level;
        }
        else
        {
            curHp = (int)Data.self.RabbitPropertys[id].BaseHp + (int)Data.self.RabbitPropertys[id].HpAddWithLevel * 10 + (int)Data.self.RabbitPropertys[id].HpAddWithLevel2 * (level - 10);
        }
        
        // The rate multiplier truncates; 210 times 1.5 gives 315.
        curHp = (int)(rateData.hpRate * curHp);
        ShootNumToMissile = (int)Data.self.RabbitPropertys[id].MaxAngry;
        // The anger threshold is MaxAngry scaled by specialNum and truncated; 10 times 0.75 gives
        // 7.
        ShootNumToMissile = (int) (ShootNumToMissile*rateData.specialNum);
        // maxHp is taken after scaling, so AddHp caps healing at the scaled value.
        maxHp = curHp;
        MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity, null, true);
        MyHPTF.GetComponent<BiontHp>().setFatherTF(this, BloodBarHeight, curHp, HpWarningNum);
        // The bar starts hidden; ChangeBloodBar shows it when damage arrives.
        MyHPTF.GetComponent<BiontHp>().Hp.gameObject.SetActive(false);
        mShowHpTm = showHpTime;
        for (int i = 0; i < redBody.Length; i++)
        {
            redBody[i].gameObject.SetActive(false);
        }
    }

    public void SetPlayerTarget(Player player) {
        this.player = player;
    }
    public void SetHpInit() {

    }

    protected virtual void OnDisable() {
        // The bar goes back to the pool, and the reference is dropped so UpdateBloodBar and
        // ChangeBloodBar skip it while disabled.
        if(MyHPTF){
            Pool.SetRecycleOrDestroy(MyHPTF);
        }
        MyHPTF = null;
    }

    protected virtual void Update() {
        if (IsStandBy) {
            return;
        }

        // 技能飞行过程中，兔子不进行动作
        if (Data.self.CurPlayer != null && Data.self.CurPlayer.isChangeBossCar) {
            return;
        }
        // bodyCenterV3 is only recalculated here while Data.self.beFlyModel is set.
        if (Data.self.beFlyModel) {
            bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        }
        // Targeting runs even after death, but the special attack is only tried while alive.
        FindAttackTarget();

        if (!isDead) SpecialAttack();

        UpdateBloodBar();
        // The animator state is sampled last, after any state change this frame.
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
           
    }
    public virtual void DoMove(Transform tar) {

        // Returns without moving when inactive, and during the car change as in Update.
        if (!isActiveAndEnabled)
            return;
        // 在boss摄像机出现时处理
        if (Data.self.CurPlayer != null && Data.self.CurPlayer.isChangeBossCar) {
            return;
        }

        // If the rabbit has to go back to a target behind it but the camera door's z is at or past
        // its own z minus myTFWidth, it stops instead of backing through the door.
        if(tar != null && myTF.position.z > tar.position.z)
        {
            if (CameraMgr.self.CurDoorSPos.z >= (myTF.position.z-myTFWidth))
            {
                myAnimator.SetFloat("Foward", 0);
                return;
            }
        }
        
        // 没有移动目标点，兔子停止
        if (tar == null) {
            // With no target the rabbit stops and faces the same way as the player.
            myAnimator.SetFloat("Foward", 0);
            curMoveSpeed = 0;
            SetRotation(Data.self.CurPlayer.IsLookRight);
            return;
        }else if(Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.Freedom ||!Data.self.isAttackMode){
            if (myTF.position.z > tar.position.z) {
                curMoveSpeed = -backMoveSpeed;
                myAnimator.SetFloat("Foward", -1);
            } else {
                curMoveSpeed = moveSpeed;
                myAnimator.SetFloat("Foward", 1);
            }
            SetRotation(true);
        }else if(Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.Regular){
            var chaDis = tar.position - myTF.position;
            if (chaDis.z > 0) {
                curMoveSpeed = moveSpeed;
                myAnimator.SetFloat("Foward", 1);
                SetRotation(true);
            } else {
                SetRotation(false);
                curMoveSpeed = moveSpeed;
                myAnimator.SetFloat("Foward", 1);
            }
        }
        
        var dir = moveTar.position - myTF.position;
        // 移动到位置
        if (Mathf.Abs(myTF.position.z - tar.position.z) > Mathf.Abs(curMoveSpeed) * Tool.deltaTime) {
            myTF.position += myTF.forward * curMoveSpeed * Tool.deltaTime;
        }
        // 停在Z坐标
        else {
            
            // The snap ends the z approach; on the next frame the z values are equal and the walk
            // blend is set to 0.
            if (myTF.position.z != tar.position.z) {
                Tool.SetPositionZ(myTF, tar.position.z);
            }
            else {
                myAnimator.SetFloat("Foward", 0);
            }
        }
        // 偏移转校正
        if (tar != moveTar)
            return;
        // Each frame this halves the x/y gap, so a gap of 4 becomes 2, then 1, closing over time
        // without overshooting.
        if (myTF.position.y != tar.position.y || myTF.position.x != tar.position.x) {
            var v = Vector3.Lerp(new Vector3(myTF.position.x, myTF.position.y, 0),
               new Vector3(tar.position.x, tar.position.y, 0), 0.5f);
            Tool.SetPositionX(myTF, v.x);
            Tool.SetPositionY(myTF, v.y);
        }
    }

    /// <summary>
    /// 兔子停止移动
    /// </summary>
    public virtual void StopMove() {
        // Sets the walk blend to 0 and clears the speed; the position is not touched.
        myAnimator.SetFloat("Foward", 0);
        curMoveSpeed = 0;
    }

    /// <summary>
    /// 兔子旋转方向
    /// </summary>
    public void SetRotation(bool IsRight) {
        
        // Only changes anything when the wanted facing differs from the current one. Facing left
        // turns the root 180 degrees and gives the body a negative x scale; facing right undoes
        // both.
        if (IsLookRight) {
            if (!IsRight) {
                myTF.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
                MyTFBody.localScale = new Vector3(-1 * Mathf.Abs(MyTFBody.localScale.x), MyTFBody.localScale.y, MyTFBody.localScale.z);
            }
        }
        else {
            if (IsRight)
            {
                myTF.rotation = Quaternion.Euler(Vector3.zero);
                MyTFBody.localScale = new Vector3(Mathf.Abs(MyTFBody.localScale.x), MyTFBody.localScale.y, MyTFBody.localScale.z);
            }
        }

    }

    /// <summary>
    /// 找到攻击目标
    /// </summary>
    public virtual void FindAttackTarget() {
        // Any target kept from the last frame is dropped if it has left the camera, or if it is
        // invincible and not of type 钻地狼.
        if (curAttackEnemy != null) {
            if (!curAttackEnemy.GetBeInCamera()) {
                curAttackEnemy = null;
            }
        }

        if (curAttackEnemy != null && (curAttackEnemy.BeInvincible && curAttackEnemy.biontType != BiontType.钻地狼)) {
            curAttackEnemy = null;
        }

        // While the boss intro camera is active the rabbit has no target.
        if (Data.self.BeBossComeCamera) {
            curAttackEnemy = null;
            return;
        }
        // 空中怪物
        var skyEnemyList = Data.self.curSkyEnemyBionts;
        float curDis = 0;
        curAttackEnemy = null;
        // 搜索区域设置
        curDis = foundMonsterDis;
        float dis = 0;
        // The rabbit with id 1 never looks at sky enemies.
        if (id != 1) {
            for (int i = 0; i < skyEnemyList.Count; i++) {
                if (skyEnemyList[i]) {
                    if (skyEnemyList[i].GetBeInCamera() && !skyEnemyList[i].isDead && skyEnemyList[i].isAwake && !skyEnemyList[i].BeInvincible) {
                        dis = skyEnemyList[i].myTF.position.z - myTF.position.z;
                        // The test is strictly less than, so on a tie the earlier list entry
                        // stays. With radius 10, enemies at dz -4 and 3 give the one at 3.
                        if (Mathf.Abs(dis) < curDis) {
                            curDis = Mathf.Abs(dis);
                            curAttackEnemy = skyEnemyList[i];
                        }
                    }
                }
            }
        }

        // Ground enemies are only searched when no sky target was found; they must also have a
        // non-zero shoot position.
        curDis = foundMonsterDis;
        if (curAttackEnemy == null) {
            // 地面怪物
            var groundEnemyList = Data.self.curGroundEnemyBionts;
            for (int i = 0; i < groundEnemyList.Count; i++) {
                if (groundEnemyList[i]) {
                    if (groundEnemyList[i].GetBeInCamera() && !groundEnemyList[i].isDead && !groundEnemyList[i].BeInvincible && groundEnemyList[i].isAwake 
                        && groundEnemyList[i].GetShootTarPos()!=Vector3.zero) {
                        dis = groundEnemyList[i].myTF.position.z - myTF.position.z;
                        if (Mathf.Abs(dis) < curDis) {
                            curDis = Mathf.Abs(dis);
                            curAttackEnemy = groundEnemyList[i];
                        }
                    }
                }
            }
        }

        // 如果是砸笼子关卡，目标为笼子
        if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType == ChapterTargetType.SmashCage && curAttackEnemy == null) {
            // Cages are only a fallback, in SmashCage chapters when no enemy was found, and they
            // need no isAwake check.
            curDis = foundMonsterDis;
            var cages = Data.self.curCages;
            for (int i = 0; i < cages.Count; i++) {
                if (cages[i]) {
                    if (cages[i].GetBeInCamera() && !cages[i].isDead && !cages[i].BeInvincible) {
                        dis = cages[i].myTF.position.z - myTF.position.z;
                        if (Mathf.Abs(dis) < curDis) {
                            curDis = Mathf.Abs(dis);
                            curAttackEnemy = cages[i];
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 兔子人物攻击过程
    /// </summary>
    /// <returns></returns>
    public bool EnterAttackState() {
        // Returns false only when there is no live target. Every later return is true, whether or
        // not the rabbit switched to Idle.
        if (curAttackEnemy == null || curAttackEnemy.isDead) {
            return false;
        }

        var nowdis = curAttackEnemy.myTF.position - myTF.position;

        // 距离过远，怪物不在攻击范围内
        if (Mathf.Abs(nowdis.z) > canAttackDis) {
            // The target is too far away along z, so the state does not change.
            return true;
        }

        // x is zeroed so the angle is taken in the y-z plane, against back when IsLookRight is
        // true and forward otherwise. For example (0,1,-3) while looking right is about 18 degrees
        // and passes.
        nowdis.x = 0;
        if (Vector3.Angle(nowdis, IsLookRight ? Vector3.back : Vector3.forward) > 45f) {
            return true;
        }

        if (curStateType != StateEnum.Idle) {
            SetState(StateEnum.Idle);
        }

        return true;
    }
    protected void playtalkAudio() {
    }

    public void AddAnger() {
        // Called by each RabbitBullet hit.
        attackTimes++;
    }

    public virtual void SpecialAttack() {
        // If ShootNumToMissile is 0, this fires every frame while a live target exists. The
        // counter is reset after the state is set.
        if (attackTimes >= ShootNumToMissile && curAttackEnemy && !curAttackEnemy.isDead) {
            SetState(StateEnum.SpecialAttack);
            attackTimes = 0;
        }
    }
    
    /// <summary>
    /// 设置兔子状态并生成对应事件动画
    /// </summary>
    /// <param name="stateEnum"></param>
    public void SetState(StateEnum stateEnum) {
        // Ignored while inactive, so states set on a disabled rabbit are lost.
        if (!isActiveAndEnabled) {
            return;
        }

        // Exit logic runs for the state being left. Death does nothing and blocks nothing, so the
        // new state is still applied.
        switch (curStateType) {
            case StateEnum.Death:
                break;

            case StateEnum.Attack:
                attackTm = Tool.time + perShootTime;
                // Leaving Attack snaps the rotation back to pure forward or back, based on the
                // current facing.
                myTF.rotation = Quaternion.LookRotation(IsLookRight ? Vector3.forward : Vector3.back);
                // 设置搜寻目标为空，待机
                if (curAttackEnemy != null && curAttackEnemy.gameObject.GetComponent<Cage>()) {
                    // When leaving Attack on a cage while any ground or sky enemy still exists,
                    // the cage target is dropped.
                    if (Data.self.curGroundEnemyBionts.Count > 0 || Data.self.curSkyEnemyBionts.Count > 0) {
                        curAttackEnemy = null;
                    }
                }
                break;
        }

        SetAnimParam(stateEnum);
    }

    /// <summary>
    /// 每个兔子的特殊攻击都在这里设置动画参数
    /// </summary>
    /// <param name="stateEnum"></param>
    public virtual void SetAnimParam(StateEnum stateEnum) {
        StateEnum state;
        state = stateEnum;
        switch (state) {
            // Entering Attack needs a non-null curAttackEnemy: it counts toward the special attack
            // and stores the target's shoot position for bullets.
            case StateEnum.Attack:
                //播放普通攻击动画
                attackTimes++;
                shootTargetPos = curAttackEnemy.GetShootTarPos();
                break;
        }
        // The Animator parameter is written before curStateType changes.
        myAnimator.SetInteger("StateI", (int)stateEnum);
        curStateType = stateEnum;
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false) {

        // No damage while invincible, during the boss camera, while dead or while flying.
        if (BeInvincible || Data.self.BeBossComeCamera)
            return;

        if (isDead || isFly) return;

        // Damage is set to 0 on chapter index 1 until at least one chapter has been passed.
        if (GameDataSave.GetPassChapterI() < 1 && Data.self.selectChapterI == 1) {
            attack = 0;
        }

        if (!Data.self.isDirectStart) {
            // With isDirectStart set, HP does not go down, but the bar still shows and the red
            // flash still plays.
            curHp -= attack;
        }
        // The only caller of SetHurtTypeBuff passes HurtType.Red, whatever hurtType came in.
        ChangeBloodBar();
        // 红屏效果
        SetHurtTypeBuff(HurtType.Red, Vector3.zero);

        // Death sets isDead first, so later hits are ignored; then the target refresh, the sound,
        // the effect and the hidden bar, and finally the Death state.
        if (curHp <= 0) {
            isDead = true;
            Data.self.SetEnemyTarget();
            SoundEffectMgr.self.SetPlayEffectAC(deadAudioClip);
            if (deadEffect) deadEffect.SetActive(true);
            if(MyHPTF) MyHPTF.SetActive(false);
            // 关闭移动
            SetState(StateEnum.Death);
        }
    }

    // 根据受伤状态，处理形象状态的Buff效果
    private void SetHurtTypeBuff(HurtType hurtType, Vector3 force) {
        // 车飞行状态受伤忽略
        if (Data.self.beFlyModel) {
            // In fly mode a hit only flashes red and plays the throttled sound, and only when not
            // already in Hurt; no state change.
            if (curStateType != StateEnum.Hurt) {
                SetTurnRed();
                if (isCanPlayHurtAC) {
                    isCanPlayHurtAC = false;
                    SoundEffectMgr.self.SetPlayEffectAC(greatHurtAudio);
                    Tool.SetCoroutine(this, () => {
                        isCanPlayHurtAC = true;
                    }, hurtAcCD);
                }
            }
            return;
        }
        // 红色着色器显示
        if (hurtType == HurtType.Red) {
            // Red only shows the redBody objects; there is no hurt state.
            SetTurnRed();
        }
            // 硬直受伤盐值状态
        else if (hurtType == HurtType.HardHurt) {
            if (isCanPlayHurtAC) {
                isCanPlayHurtAC = false;
                SoundEffectMgr.self.SetPlayEffectAC(greatHurtAudio);
                Tool.SetCoroutine(this, () => {
                    isCanPlayHurtAC = true;
                }, hurtAcCD);
            }
            SetState(StateEnum.Hurt);
        }
            // 击飞状态受伤
        else if (hurtType == HurtType.SpecialHurt) {
            SetState(StateEnum.Hurt);
        }
    }

    public void SetTurnRed() {
        // Shows every redBody object; only SetInit hides them again in the code here.
        for (int i = 0; i < redBody.Length; i++)
        {
            redBody[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    ///  伤害值计算
    /// </summary>
    /// <returns></returns>
    public override int GetDamage() {
        // The level is read from save data on each call rather than from the cached level, and the
        // per-level increments come from CarPropertys with the same id. Example: BaseDamage 20,
        // level 12, add 3, add2 2 gives 20 + 30 + 4 = 54; attackRate 1.5 gives 81.
        int baseDamage = (int)Data.self.RabbitPropertys[id].BaseDamage;
        int defAdd = GameDataSave.GetRabbitLevel(id);
        int defAddWithLevel = (int)Data.self.CarPropertys[id].DamageAddWithLevel;
        int defAddWithLevel2 = (int)Data.self.CarPropertys[id].DamageAddWithLevel2;

        if (defAdd <= 10)
        {return (int)((baseDamage + defAdd * defAddWithLevel) * rateData.attackRate);}
        else
        {return (int)((baseDamage + 10 * defAddWithLevel + (defAdd-10) * defAddWithLevel2) * rateData.attackRate);}
    }

    /// <summary>
    /// Same level curve as GetDamage, using the collider increments and no attackRate.
    /// </summary>
    public int GetColliderDamage() {
        int baseDamage = (int)Data.self.RabbitPropertys[id].BaseDamage;
        int defAdd = GameDataSave.GetRabbitLevel(id);
        int defAddWithLevel = (int)Data.self.CarPropertys[id].ColliderDamageAddWithLevel;
        int defAddWithLevel2 = (int)Data.self.CarPropertys[id].ColliderDamageAddWithLevel;

        if (defAdd <= 10)
        {return baseDamage + defAdd * defAddWithLevel;}
        else
        {return baseDamage + 10 * defAddWithLevel + (defAdd-10) * defAddWithLevel2;}
    }

    #endregion

    private RabbitBornTra rabbitBorn;

    public virtual void GetBornPos() {
        //兔子出生点传过去
        rabbitBorn = RabbitMgr.Instance.GetBornPos(id, this);
        if (rabbitBorn != null) {
            moveTar = rabbitBorn.myTransform;
            rabbitBorn.rabbit = this;
        } else {
            // On failure moveTar keeps whatever it held before, and OnEnable goes on to read its
            // position.
            Debug.LogError(string.Format("{0}兔子没有出生点信息", id));
        }
    }

    public virtual void Dead() {
        // Needs an earlier successful GetBornPos; the born point is freed before the manager
        // despawns the rabbit.
        rabbitBorn.rabbit = null;
        rabbitBorn = null;
        RabbitMgr.Instance.DeSpawnRabbit(this);
        Data.self.SetEnemyTarget();
    }

    private float stopTime;
    [NonSerialized]
    public bool isFly;
    public float flySpeed;
    public Transform flyTarget;
    /// <summary>
    /// 兔子飞行设置
    /// </summary>
    /// <param name="target">飞行目标</param>
    /// <param name="speed">飞行速度</param>
    // 兔子飞行时，隐藏地面对应兔子
    public virtual void SetFly(Transform target, float speed) {
        // Hides the ground visuals and the shadow. isFly then blocks damage in SetReceiveAttack
        // until SetInit clears it.
        for (int i = 0; i < flyNeedHide.Length; i++) {
            flyNeedHide[i].SetActive(false);
        }
        SetState(StateEnum.Fly);
        if (shadowTF) shadowTF.gameObject.SetActive(false);
        flyTarget = target;
        flySpeed = speed;
        isFly = true;
    }


    public virtual bool AddHp(int add, GameObject obj) {
        // Returns false at full HP or when dead. Otherwise it clamps, so maxHp 100, HP 90 and add
        // 25 heal 10, and spawns obj as a child effect.
        if (curHp == maxHp) {
            return false;
        }
        if (curHp <= 0) {
            return false;
        }
        if (curHp + add >= maxHp) {
            add = maxHp - curHp;
        }
        curHp += add;
        Data.self.objectPool.SetSpawn(obj, myTF.position, Quaternion.identity, myTF);
        return true;
    }

    // 第一次到达指定位置
    public virtual void SetDirectBorn(){
        // Must be called before the rabbit is enabled, because OnEnable reads the flag and clears
        // it.
        tempDirectBorn = true;
    }

	public void UpdateBloodBar() {
	    // Only counts down while the bar is visible; ChangeBloodBar resets the timer to
	    // showHpTime.
	    if (MyHPTF == null || !MyHPTF.GetComponent<BiontHp>().Hp.gameObject.activeSelf) {
            return;
		}
        mShowHpTm -= Tool.deltaTime;
        if (mShowHpTm < 0) {
            // 血条显示信息验证替换
            if (MyHPTF.GetComponent<BiontHp>().WorldBiont != this) {
                MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity, null, true);
                MyHPTF.GetComponent<BiontHp>().setFatherTF(this, BloodBarHeight, curHp, HpWarningNum);
            }
            MyHPTF.GetComponent<BiontHp>().Hp.gameObject.SetActive(false);
        }
	}

    public void ChangeBloodBar() {
        // Shows the bar and restarts the display timer, swapping in a new bar as in UpdateBloodBar
        // if this one has been given to another biont.
        if (MyHPTF != null) {
            // 血条显示信息验证替换
            if (MyHPTF.GetComponent<BiontHp>().WorldBiont != this) {
                MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity, null, true);
                MyHPTF.GetComponent<BiontHp>().setFatherTF(this, BloodBarHeight, curHp, HpWarningNum);
            }
            MyHPTF.GetComponent<BiontHp>().Hp.gameObject.SetActive(true);
            mShowHpTm = showHpTime;
        }
    }

    // 兔子出生方式
    public void DirectShow() {
        // With isDirectShow the born effect spawns at the current position, and the move and Come
        // state follow 0.5 seconds later; otherwise both happen at once.
        if (isDirectShow) {
            // 出生特效
            if (bornEffect) Data.self.objectPool.SetSpawn(bornEffect, myTF.position, Quaternion.identity);
            Tool.SetCoroutine(this, () => {
                transform.position = moveTar.position + new Vector3(0, 0, enterPosZ);
                SetState(StateEnum.Come);
            }, 0.5f);
        }
        else {
            transform.position = moveTar.position + new Vector3(0, 0, enterPosZ);
            SetState(StateEnum.Come);
        }
    }
	// 设置小白设为销毁车子的子对象
	public void SetOnPlane(bool isOn) {
		if (isOn) {
			// Passing true keeps the world position while the rabbit is parented to the elevator.
			myTF.SetParent(Data.self.CurPlayer.elevatorMove.myTF, true);
		} else {
			myTF.SetParent(null);
		}
	}
}
