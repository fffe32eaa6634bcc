/*
 * Projectile base that damages the first live Biont on the enemy layer it touches. OnEnable resets
 * the auto-destroy deadline and speed and rolls damage according to the owner type. OnTriggerEnter
 * applies the hit, adds anger for player and car shots, deactivates the bullet, and may spawn a
 * destroy effect at the original target. Update, IsFront, SetHitTargetBiont, OnEnable and
 * OnDisable are virtual so that subclasses can extend them. The base Update is empty, so nothing
 * in this class moves the bullet or checks curAutoDestroyDelayTime.
 */
using UnityEngine;

public class FlyBullet : MonoBehaviour {
    public enum SelfType
    {
        Player,
        Enemy,
        FollowT,
        Car,
        SupportPlane,
    }

    public SelfType selfType;

    /// <summary>
    /// 是否自动销毁. 一段时间后自动销毁防止无限生成
    /// </summary>
    public bool isAutoDestroy;
    /// <summary>
    /// 自动销毁延时时间
    /// </summary>
    [KV.VisibilityWithBool( "isAutoDestroy",true)]
    public float autoDestroyDelayTime;
   protected float curAutoDestroyDelayTime;

    public int Damage; //攻击力

    public int DamageAddWithLevel;

    public float moveSpeed; //子弹飞行速度

    public float acceleration;

    public Transform spriteTF; //精灵对象

    protected Transform myTF; 

    protected bool isCirticl; //是否暴击

    protected float curMoveSpeed;
    protected int curAttack; //攻击力

    protected LayerMask curLayMask; //攻击层级 

    protected Biont HitBiont; //击中者

    protected Biont HitTargetBiont; // 原本攻击者

    /// <summary>
    /// 击中者信息
    /// </summary>
    protected RaycastHit Hit;

   
    /// <summary>
    /// 是否可以穿透目标
    /// </summary>
    public bool isPenetrateTarget;

    public GameObject destroyEffectObj;

    public GameObject hitBiontEffectObj;

    public AudioClip bornAC;
    public AudioClip hitBiontAC;
	
	void Awake () 
    {
        myTF = transform;
      
	}


	void Start () 
    {
        // Picks the layers a shot may hit: the enemy mask for every player-side type, and the
        // player and rabbit layers for enemies. Start runs after the first OnEnable.
        if (selfType == SelfType.Player || selfType == SelfType.FollowT ||selfType == SelfType.Car || selfType==SelfType.SupportPlane)
        {
            curLayMask = Data.self.enemyLayerMask;
        }
        else if (selfType == SelfType.Enemy)
        {
            // Shifting turns layer indices into mask bits. For example, layers 8 and 9 would give
            // bits 8 and 9 set, which is 768.
            curLayMask = (1 << Data.self.playerLayer) | (1 << Data.self.RabbitLayer);

        }
	}
    /// <summary>
    /// 激活时开始计算自动销毁时间
    /// </summary>
    protected virtual void OnEnable() 
    {
        // The deadline is absolute. A delay of 3 enabled at Tool.time 10 expires at 13.
        curAutoDestroyDelayTime = autoDestroyDelayTime + Tool.time;
        curMoveSpeed = moveSpeed;

        

        // Player and Car shots roll around the player's curAttackVal, using the player's or the
        // car's percent range, and a roll above curAttackVal marks a critical. The SupportPlane
        // branch does not set isCirticl.
        if (selfType == SelfType.Player)
        {
            curAttack = (int)Random.Range(Data.self.CurPlayer.curAttackVal * (float)Data.self.PlayerPropertys[Data.self.curPlayerI].MinDamagePercent, Data.self.CurPlayer.curAttackVal * (float)Data.self.PlayerPropertys[Data.self.curPlayerI].MaxDamagePercent);
            isCirticl = curAttack > Data.self.CurPlayer.curAttackVal;
        }
        else if (selfType == SelfType.SupportPlane)
        {
            curAttack = Damage +DamageAddWithLevel * GameDataSave.GetLevel(RoleType.T_Sheep, Data.self.curPlayerI);
        }
        else if (selfType == SelfType.Car)
        {
            curAttack = (int)Random.Range(Data.self.CurPlayer.curAttackVal * (float)Data.self.CarPropertys[Data.self.curCarI].MinDamagePercent, Data.self.CurPlayer.curAttackVal * (float)Data.self.CarPropertys[Data.self.curCarI].MaxDamagePercent);
            isCirticl = curAttack > Data.self.CurPlayer.curAttackVal;
        }
        else
        {
            // Enemy and FollowT shots use chapter-level scaling and are never critical.
            curAttack = Damage + DamageAddWithLevel * Data.self.GetChapterLv();
            isCirticl = false;
        }

        if (bornAC!=null)
        {
            SoundEffectMgr.self.SetPlayEffectAC(bornAC);
        }
    }
    protected virtual void Update()
    {
    }

    public virtual void SetHitTargetBiont(Biont biont)
    {
        HitTargetBiont = biont;
    }
   

    /// <summary>
    /// For player shots, returns true when the auto-attack target's body centre lies within
    /// myTFWidth of the player's along z. Example: width 2 with centres at z 5 and 6.5 gives 1.5,
    /// so true. Other owners always get false. This relies on autoAttackEnemy being set.
    /// </summary>
    protected virtual bool IsFront()
    {
        if (selfType != SelfType.Player)
            return false;
        else
        {
            if (Data.self.CurPlayer.myTFWidth >= Mathf.Abs(Data.self.CurPlayer.autoAttackEnemy.bodyCenterV3.z - Data.self.CurPlayer.bodyCenterV3.z))
            {  
                return true;
            }
            else
                return false;
        }

    }

    /// <summary>
    /// Resets the sprite's local rotation so that a reused bullet starts unrotated.
    /// </summary>
    protected virtual void OnDisable()
    {
        if (spriteTF)
        {
            spriteTF.localRotation = Quaternion.Euler(Vector3.zero);
        }
    }

    /// <summary>
    /// 当撞到敌人是发生伤害
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Enemy shots never deal damage through this handler.
        if (selfType == SelfType.Enemy)
            return;

        // Contacts outside the enemy layer are ignored.
        if (other.gameObject.layer != Data.self.enemyLayer)
        {
        }
        else
        {
            Biont biont = other.gameObject.GetComponent<Biont>();

            // Colliders that are dead or carry no Biont neither take damage nor use up the bullet.
            if (biont == null || biont.isDead)
                return;

            biont.SetReceiveAttack(curAttack, Vector3.zero, isCirticl,HurtType.Red,0,false);
                
             if (selfType == SelfType.Car || selfType == SelfType.Player)
             {
                 Data.self.CurPlayer.SetAddAnger();
             }
            // 销毁或回收子弹    
            gameObject.SetActive(false);

           

            // The destroy effect goes at the original target's shoot position, not at the contact
            // point. It appears only while that target is alive, not invincible and inside the
            // camera view.
            if (HitTargetBiont != null && !HitTargetBiont.isDead && !HitTargetBiont.BeInvincible && HitTargetBiont.GetBeInCamera())
            {
                Vector3 hitPos = HitTargetBiont.GetShootTarPos();

                if (destroyEffectObj)
                {
                    Data.self.objectPool.SetSpawn(destroyEffectObj, hitPos);
                }
            }
        }
    }



}
