/*
 * Base component for game characters. It holds shared combat state such as hp, invincibility,
 * death, debuff type and attack/move targets, and lazily caches its animator and capsule collider.
 * Subclasses override virtual hooks for taking damage, damage value, state type, update gating and
 * speed boosts; the base versions here do nothing or return fixed values. It also works out where
 * shots should aim, clamps outside hit points onto the capsule's extent, and registers itself with
 * the spawn point that created it.
 */
using UnityEngine;
using System;

public class Biont : MonoBehaviour
{
    [System.NonSerialized]
    public Transform myTF;
    [System.NonSerialized]
    public int maxHp;
    [System.NonSerialized]
    public float MyTFHeigh;///生物体高度
    [System.NonSerialized]
    public float myTFWidth;///生物体宽度
    ///<summary>当前血量</summary> 
    public int curHp;

    /// <summary>是否是BOSS</summary> 
    public bool isBoss;
    [System.NonSerialized]
    public Animator myAnimator;
    public AnimatorStateInfo curAnimatorStateInfo;
    /// <summary>角色无敌状态</summary> 
    [System.NonSerialized]
    public bool BeInvincible;
    /// <summary>自身的触发器</summary>    
    [System.NonSerialized]
    public CapsuleCollider thisCapsuleCollider;
    /// <summary>是否是追踪状态</summary> 
    [System.NonSerialized]
    public bool BeTrackered;
    /// <summary>攻击目标</summary> 
    [System.NonSerialized]
    public Biont attackTargetObj;
    /// <summary>是否是移动目标.有些角色需要一直追踪某目标.有些角色只需要锁定包围盒便不再移动</summary> 
    [System.NonSerialized]
    public Biont moveTargetObj;
    /// <summary>身体中点</summary> 
    [System.NonSerialized]
    public Vector3 bodyCenterV3;

    /// <summary>影子位置</summary> 
    public Transform shadowTF;
    /// <summary>是否已经死亡 </summary> 
    [System.NonSerialized]
    public bool isDead;
    /// <summary>是否已经唤醒 </summary> 
    bool mIsAwake;
    /// <summary>当前DEBUFF状态</summary> 
    [System.NonSerialized]
    public HurtType curDebuffType;
    ///生物体类型
    public BiontType biontType;
    //该敌人所在的出生点
    protected EnemyCreat parentCreate;
    /// <summary>
    /// 获取角色的动画机
    /// </summary>
    /// <returns></returns>
    public Animator GetAnimator()
    {
        // The lookup happens once and is then cached; GetComponentInChildren also searches this
        // object itself, so the animator may sit here or on a child.
        if (myAnimator == null)
            myAnimator = GetComponentInChildren<Animator>();
        return myAnimator;
    }

    public CapsuleCollider GetCapsuleCollider()
    {
        // Cached on first call; other members read thisCapsuleCollider directly, so they depend on
        // it being assigned by this or other code first.
        if (thisCapsuleCollider == null)
            thisCapsuleCollider = GetComponent<CapsuleCollider>();
        return thisCapsuleCollider;
    }

    public virtual Vector3 getbodyCenterV3()
    {
        return bodyCenterV3;
    }

    public bool GetBeInCamera()
    {
        // Visibility is judged only by the z coordinate passed to CameraMgr.
        return CameraMgr.self.IsInCameraView(transform.position.z);
    }

    /// <summary>
    /// The base version ignores every hit; subclasses subtract hp and apply crits and debuffs.
    /// </summary>
    public virtual void SetReceiveAttack(int attack,Vector3 force,bool isCrit,HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {

    }

    public bool isAwake
    {
        get
        {
            return mIsAwake;
        }
        set
        {
            mIsAwake = value;
        }
    }

    /// <summary>
    /// 伤害守卫
    /// </summary>
    /// <returns></returns>
    public virtual int GetDamage()
    {
        // The default damage is 1.
        return 1;
    }

    public virtual int GetCurStateType()
    {
        return 0;
    }


    /// <summary>
    /// 获的敌人被冲击的点
    /// </summary>
    /// <returns></returns>
    public virtual Vector3 GetShootTarPos()
    {
        // An Enemy aims at shoottarpos when it is set, otherwise at the capsule's world centre;
        // this reads the cached collider field, so it must already be assigned.
        Enemy enemy = GetComponent<Enemy>();
        if (enemy)
        {
            if (enemy.shoottarpos == null)
                return thisCapsuleCollider.transform.position + thisCapsuleCollider.center;
            else
                return enemy.shoottarpos.position;
        }
        else
        {
            // Non-enemies check BossFly, then Virus, then Cage for a shootTargetPoint; the first
            // one found wins, and bodyCenterV3 is the fallback.
            BossFly boss1 = GetComponent<BossFly>();
            if (boss1 && boss1.shootTargetPoint)
            {
                return boss1.shootTargetPoint.position;
            }
            Virus virus1= GetComponent < Virus>();
            if (virus1 && virus1.shootTargetPoint)
            {
                return virus1.shootTargetPoint.position;
            }
            Cage cage = GetComponent<Cage>();
            if (cage && cage.shootTargetPoint)
            {
                return cage.shootTargetPoint.position;
            }
            return bodyCenterV3;
        }
    }

    /// <summary>
    /// 获的外部施加作用力的点---主要用于角色不是中心或者某一点的伤害，例如太空船
    /// </summary>
	public virtual Vector3 GetDamagePosition(Vector3 damagePos) {
		// Clamps y to bodyCenter ± (height/2 + radius) and z to bodyCenter ± radius, leaving x
		// unchanged. Example: centre y 1, height 2, radius 0.5 gives a y range of -0.5 to 2.5, so
		// a hit at y 3 becomes 2.5.
		float _sphereCenterY = bodyCenterV3.y - thisCapsuleCollider.height / 2f;
        float _sphereCenterY2 = bodyCenterV3.y + thisCapsuleCollider.height / 2f;
        float _sphereCenterZ = bodyCenterV3.z - thisCapsuleCollider.radius;
        float _sphereCenterZ2 = bodyCenterV3.z + thisCapsuleCollider.radius;
        if (damagePos.y > _sphereCenterY2 + thisCapsuleCollider.radius)
        {
            damagePos.y = _sphereCenterY2 + thisCapsuleCollider.radius;
        }
        else if (damagePos.y < _sphereCenterY - thisCapsuleCollider.radius)
        {
            damagePos.y = _sphereCenterY - thisCapsuleCollider.radius;
        }
        if (damagePos.z < _sphereCenterZ)
        {
            damagePos.z = _sphereCenterZ;
        }
        else if (damagePos.z > _sphereCenterZ2)
        {
            damagePos.z = _sphereCenterZ2;
        }
        return damagePos;
    }

    /// <summary>
    /// 如果到达一定区域游戏角色消失掉
    /// </summary>
    public virtual void SetDisappear()
    {
        // Deactivates rather than destroys, so pooled objects can be reused.
        gameObject.SetActive(false);
    }

    public virtual bool GetIsCanUpdate()
    {
        return true;
    }

    public virtual void SetAttackTarget()
    {
        // Targets the current player only while one exists and is alive; otherwise the target is
        // cleared.
        if (Data.self.CurPlayer && !Data.self.CurPlayer.isDead)
        {
            attackTargetObj = Data.self.CurPlayer;
        }
        else
        {
            attackTargetObj = null;
        }
    }

    public virtual void SetDoubleSpeed(float speedAdd)
    {
    }

    /// <summary>
    /// 初始化角色的出生点
    /// </summary>
    public void InitParent(EnemyCreat parent)
    {
        // The spawn point is stored and told about this character; parent must not be null.
        parentCreate = parent;
        parentCreate.AddBiontCreated (this);
    }
}
