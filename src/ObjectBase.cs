/*
 * Base for pooled game objects such as enemies. It caches its components once, recomputes HP and
 * attack from the chapter level every time it is enabled, ticks subclass logic and the HP bar each
 * frame, and maps named states onto Animator integer parameters. Subclasses hook in through
 * OnInit, OnDispose, UpdateLogic, SubSetAnim, SetDead and GetIsCanDoubleSpeed. OnEnable and
 * OnDisable pair up HP bar setup and teardown, and OnDisable also handles removal from the
 * flying-enemy list and the enemy combo update.
 */
using UnityEngine;
using KV;

[System.Serializable]
public class ObjectBase : Biont
{
	/// <summary>
	/// Each member's integer value is sent to the Animator's StateI parameter, so inserting a
	/// member shifts the values of every member after it.
	/// </summary>
	public enum StateEnum
	{
		None,
		Idle,
		SpecialIdle,
		Move,
		Hurt,
		Dead,
		Dialog,
		Transform,
		Provocation,
		
		LandGas,  //释放毒气
		LandSky,  //飞到天上
		SkyIdle,  //天上的待机
		SkyGas,   //空中的毒气
		Escape,   //飞行的姿态
		SkyMove,  //飞行时的移动
		Attack,
		Happy,
		FlyMoveIn,
		DeadReady,
		AttackStart,
		AttackEnd,
		
		Down,
	}
    
    public ObjectEnum objEnum;
    
    [System.NonSerialized]
	public Rigidbody myRigidbody;
    [System.NonSerialized]
	public Vector3 capsuleColliderCenterV3;

    [VisibilityWithEnum("objEnum", false, new int[] { 3 })]
    public int baseHp;
    [VisibilityWithEnum("objEnum", false, new int[] { 3 })]
    public int baseHpAdd;
    public int baseAttack;
    public int baseAttackAdd;
    protected int attackDamage;

    [VisibilityWithEnum("objEnum", false, new int[] { 3 })]
	public ShowHpBar myShowHpBar; 
	
    [VisibilityWithEnum("objEnum", false, new int[] { 3 })]
	public AudioClip ComeInAudioClip;
    [VisibilityWithEnum("objEnum", false, new int[] { 3 })]
    public AudioClip HurtAudioClip;
    [VisibilityWithEnum("objEnum", false, new int[] { 3 })]
    public AudioClip DeadAudioClip;

    [VisibilityWithEnum("objEnum", false, new int[] { 3 })]
	public AnimatorEvent deadEvent;
	
	[System.NonSerialized]
	public MovePathControl movePathControl;
	
	[System.NonSerialized]
	public float distanceCamera;
	
    [VisibilityWithEnum("objEnum", false, new int[] { 3 })]
	public StateEnum curStateType;
    [System.NonSerialized]
	public int curAttackI;
    [System.NonSerialized]
	public int curHappyI;
	[System.NonSerialized]
	public int curStartI;

	protected bool isAccelerate;
	public float accelerateSpeed = 20;
	
	
	void Awake()
	{
		myTF = transform;
		myRigidbody = GetComponent<Rigidbody>();
		myAnimator = myTF.GetComponentInChildren<Animator>();
		thisCapsuleCollider = GetComponent<CapsuleCollider>();
		movePathControl = GetComponent<MovePathControl>();
		
		// Only the x component of the scale is applied to the collider centre offset; Update adds
		// this offset to the position to get bodyCenterV3.
		capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;
    }
	
	void OnEnable()
	{
		BeTrackered = false;
        isAccelerate = false;
		isAwake = true;
        
        // This runs for every kind except OBJ_Player; for example, baseHp 100, baseHpAdd 20 and
        // chapter level 3 set both maxHp and curHp to 160.
        if(objEnum != ObjectEnum.OBJ_Player || objEnum == ObjectEnum.OBJ_Goods)
        {
            maxHp = this.baseHp + this.baseHpAdd * Data.self.GetChapterLv();
            curHp = maxHp;
            
            attackDamage = this.baseAttack + this.baseAttackAdd * Data.self.GetChapterLv();
        }
        
        if(objEnum == ObjectEnum.OBJ_Enemy && !Data.self.isDirectStart)
        {
            // The HP bar is set up only for plain enemies, and never on a direct start.
            myShowHpBar.OnInit(this, maxHp);
        }
		
		if(ComeInAudioClip)
		{
			SoundEffectMgr.self.SetPlayEffectAC(ComeInAudioClip);
		}

		isDead = false;
		// The camera distance is measured along x only.
		distanceCamera = Mathf.Abs(myTF.position.x - Camera.main.transform.position.x);
		if (deadEvent)
		{
			deadEvent.gameObject.SetActive(false);
		}
		SetAttackTarget();
        OnInit();
    }
    
    protected virtual void OnInit()
    {
	}
	
	void OnDisable()
	{
        if (deadEvent)
		{
			deadEvent.gameObject.SetActive(false);
		}
        // The bar teardown runs for any kind when the game was not started directly, and it
        // happens before the subclass OnDispose hook.
        if (!Data.self.isDirectStart)
        {
            myShowHpBar.SetDispose();
        }
        OnDispose();
		if(objEnum == ObjectEnum.OBJ_Enemy || objEnum == ObjectEnum.OBJ_Boss)
		{
			FlyEnemyWaveCreat.RemoveFlyEnemy(gameObject);
		}
		if(objEnum == ObjectEnum.OBJ_Enemy)
		{
			ChapterMgr.self.SetEnemyComboNum();
		}
    }
    protected virtual void OnDispose(){}
    
	void Update()
	{
		// When the game stops running, the object disables itself, which triggers OnDisable and
		// its cleanup.
		if(!Data.self.beGameRunning)
		{
			this.gameObject.SetActive(false);
			return;
		}
		
        if(myAnimator)
        {
			curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
		}
		bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        UpdateLogic();
		if(objEnum == ObjectEnum.OBJ_Enemy && !Data.self.isDirectStart)
        {
            myShowHpBar.UpdateBloodBar();
        }

		if (isAccelerate)
		{
			// After SetDoubleSpeed, the object moves along its facing direction at
			// accelerateSpeed, which is 20 units per second by default.
			myTF.Translate(myTF.forward * accelerateSpeed * Tool.deltaTime , Space.World);
		}
	}

	protected virtual void UpdateLogic()
	{
	
	}
	
	protected void UpdateHpNum(int num)
	{
		curHp += num;
    	if(!Data.self.isDirectStart)
		{
            myShowHpBar.ChangeBloodBar();
        }
	}
	
	public virtual void SetDead()
	{

	}
	
	/// <summary>
	/// <para>设置动画状态</para>
	/// </summary>
	public void SetState(StateEnum state)
	{
		SetAnimParam(state);
	}
	
	/// <summary>
	/// <para>激活状态并修改状态同时播放动画</para>
	/// </summary>
	void SetAnimParam(StateEnum stateEnum)
	{
		switch (stateEnum)
		{
			// Attack also restarts the state named after the index at once; for example,
			// curAttackI 2 plays "Attack2" from time zero.
			case StateEnum.Attack:
				myAnimator.SetInteger("AttackI", curAttackI);
				myAnimator.Play("Attack" + curAttackI, -1 , 0);
				break;
			
			case StateEnum.Happy:
				myAnimator.SetInteger("HappyI", curHappyI);
				break;
			
			case StateEnum.AttackStart:
				myAnimator.SetInteger("StartI", curStartI);
				break;
		}

		// The sub-index parameters are written before StateI, so a transition that StateI triggers
		// already sees the right index.
		myAnimator.SetInteger("StateI", (int)stateEnum);
		curStateType = stateEnum;
		SubSetAnim();
    }
	
	protected virtual void SubSetAnim(){}
    /// <summary>
    /// 获取当前的状态类型
    /// </summary>
    public override int GetCurStateType()
    {
        return (int)curStateType;
    }

    public override void SetDoubleSpeed(float speedAdd)
    {
        // Subclasses can refuse the speed-up by overriding GetIsCanDoubleSpeed.
        if(!GetIsCanDoubleSpeed())
        {
            return;
        } 
		// The path controller is told its target is dead, and the object turns to face -z so that
		// Update's translation carries it that way.
		movePathControl.SetTargetDead();
		isAccelerate = true;
		myTF.rotation = Quaternion.LookRotation(Vector3.back);
	}
    protected virtual bool GetIsCanDoubleSpeed()
    {
		return true;
    }
    public override void SetAttackTarget()
    {

	}
}
