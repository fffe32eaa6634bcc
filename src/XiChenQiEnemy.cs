/*
 * Flying rhino enemy that spawns flyheigh above the player with gravity off and a shadow pinned to
 * the player's height. Its skill choice depends on the rabbits in RabbitMgr: skill 2 needs a
 * rabbit that is alive and not flying. GetTargetRabbit picks the nearest one in z, the idle
 * behaviour reserves it in rabbitTarget by setting isFly, and SubDisable releases it. Separate
 * state behaviours move it through the Up, Idle, Attack, Down and YunOnGround states using
 * flyheigh, dieDownSpeed and SetShadowPos.
 */
using UnityEngine;

/// <summary>
/// 犀牛型奇怪
/// </summary>
public class XiChenQiEnemy : Enemy
{
    private bool isAttackDown; //根据被攻击的硬直时间以及退出动画时间来判断

    /// <summary>
    /// 是否可以攻击,用于上升以及往下跑时不可被攻击
    /// </summary>
    [System.NonSerialized]
    public bool isCanAttack;

    /// <summary>
    /// 与玩家之间的高度
    /// </summary>
    public float flyheigh;
    /// <summary>
    /// 死亡下落的时候的下落速度
    /// </summary>
    public float dieDownSpeed;

    public GameObject XiRabbitEffect;

    public AudioClip enterAC;

    [System.NonSerialized]
    public RabbitBase rabbitTarget; //技能2时判断兔兔是否进入到攻击区域

    protected override void SubOnEnable()
    {
        isFlyEnmey = true;
        isAttackDown = false;
        isCanAttack = true;

        myRigidbody.useGravity = false;

        Tool.SetPositionY(myTF, Data.self.CurPlayer.myTF.position.y + flyheigh);

        SetShadowPos();

        // The enter sound is gated by a shared flag on SoundEffectMgr, so overlapping spawns play
        // it once. The flag clears after the clip's length, or when any rhino enemy is disabled.
        if (enterAC && !SoundEffectMgr.self.isPlayingXiChenQiEnter)
        {
            SoundEffectMgr.self.isPlayingXiChenQiEnter = true;
            SoundEffectMgr.self.SetPlayEffectAC(enterAC);
            Tool.SetCoroutine(this, delegate {
                SoundEffectMgr.self.isPlayingXiChenQiEnter = false;
            }, enterAC.length);
        }
    }

    //设置阴影的位置
    public void SetShadowPos()
    {
        if (shadowTF)
        {
            // The shadow stays under the enemy at the player's height, so it marks the ground spot
            // however high the enemy flies.
            shadowTF.position = new Vector3(myTF.position.x, Data.self.CurPlayer.myTF.position.y, myTF.position.z);
        }
    }

    /// <summary>
    /// 根据受击后的类型增加其他不受攻击值影响的效果
    /// </summary>
    protected override void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
    {
        // Hits during Up or Adsorption, or while a debuff is active, add no effect. Of the hurt
        // types, only Red and HardHurt do anything here.
        if (curStateType == StateEnum.Up || curStateType == StateEnum.Adsorption)
            return;
        if (curDebuffType != HurtType.NON)
            return;

        switch (hurtType)
        {
            case HurtType.Red:
                
                SetTurnRed();
                break;
            case HurtType.HardHurt:
                SetState(StateEnum.Hurt);
                break;
        }
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit,
    HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        base.SetReceiveAttack(attack, force, isCrit, hurtType, debuffTm, isSetDeadLine);
        if (isDead)
        {
            // Integer Random.Range excludes 2, so DeadI gets a random value of 0 or 1 once the
            // enemy is dead.
            myAnimator.SetInteger("DeadI", Random.Range(0, 2));
        }
    }


    public override bool GetIsCanUpdate()
    {
        // Reports true only while the enemy is attacking.
        return curStateType == StateEnum.Attack;
    }

    /// <summary>
    /// 由于该怪物技能2召唤兔兔需要兔兔在空中等待时释放
    /// </summary>
    public override void GetAttackI()
    {
        // Falls back to skill 0 when there is no rabbit, or when every rabbit is dead or already
        // flying. Otherwise it steps to the next skill; with two skills, 0 goes to 1 and 1 goes
        // back to 0. The cooldown is then taken from the chosen skill.
        if (attacks.Length > 0)
        {
            if (RabbitMgr.Instance.rabbitList == null || RabbitMgr.Instance.rabbitList.Count == 0)
            {
                curAttackI = 0;
            }
            else
            {
                bool isAllDeadOrInAir = true;
                for (int i = 0; i < RabbitMgr.Instance.rabbitList.Count; ++i)
                {
                    if (!RabbitMgr.Instance.rabbitList[i].isDead && !RabbitMgr.Instance.rabbitList[i].isFly)
                    {
                        isAllDeadOrInAir = false;
                        break;
                    }
                }
                if (isAllDeadOrInAir)
                {
                    curAttackI = 0;
                }
                else
                {
                    curAttackI = (curAttackI + 1) % attacks.Length;
                }
            }

            attackCD = attacks[curAttackI].skillCd;
        }
    }

    /// <summary>
    /// 获取兔兔在Z轴上的距离最近并且不是死亡状态的兔兔
    /// </summary>
    public RabbitBase GetTargetRabbit()
    {
        if (RabbitMgr.Instance.rabbitList == null || RabbitMgr.Instance.rabbitList.Count == 0)
        {
            return null;
        }

        // True here means no rabbit is both alive and grounded.
        bool isNotAllCanFly = true;
        for (int i = 0; i < RabbitMgr.Instance.rabbitList.Count; ++i)
        {
            if (!RabbitMgr.Instance.rabbitList[i].isDead && !RabbitMgr.Instance.rabbitList[i].isFly)
            {
                isNotAllCanFly = false;
                break;
            }
        }

        if (isNotAllCanFly)//都在飞行，或者已经死亡
        {
            return null;
        }

        // index starts at 0 even if that rabbit is unusable. The first usable rabbit then replaces
        // it, and later usable ones win on a smaller or equal z gap. Example: A flying, B and C
        // both 3 apart in z gives A, then B, then C.
        int index = 0;
        for (int i = 0; i < RabbitMgr.Instance.rabbitList.Count; ++i)
        {
            if (!RabbitMgr.Instance.rabbitList[i].isDead && !RabbitMgr.Instance.rabbitList[i].isFly)
            {
                if (!RabbitMgr.Instance.rabbitList[index].isDead && !RabbitMgr.Instance.rabbitList[index].isFly)
                {
                    float curDis = Mathf.Abs(RabbitMgr.Instance.rabbitList[i].transform.position.z - myTF.position.z);
                    float initDis = Mathf.Abs(RabbitMgr.Instance.rabbitList[index].transform.position.z - myTF.position.z);
                    if (curDis <= initDis)
                    {
                        index = i;
                    }
                }
                else
                {
                    index = i;
                }
            }
        }
        return RabbitMgr.Instance.rabbitList[index];
    }

    protected override void SubDisable()
    {
        // Releases the reserved rabbit so it can be chosen again, but only while it is alive,
        // active and still marked as flying.
        if (rabbitTarget != null && !rabbitTarget.isDead && rabbitTarget.gameObject.activeSelf && rabbitTarget.isFly)
        {
            rabbitTarget.isFly = false;
        }

        if (SoundEffectMgr.self.isPlayingXiChenQiEnter)
        {
            SoundEffectMgr.self.isPlayingXiChenQiEnter = false;
        }
    }

}
