/*
 * A shield-bearing enemy, together with the animator behaviours for its states. While beShieldIng,
 * its hit points are the shield's: ShieldHp plus ShieldAddHpWithLV per chapter level. In that
 * phase hits subtract from them but are refused, tornadoes and bubbles cannot take it, and attack
 * slot 1 is used. When the shield runs out it goes through ShieldBreak and ShieldDoublt, then
 * charges in MoveAttack if the target is in range or drops the shield at once. Either path clears
 * beShieldIng, switches to slot 0 and restores the chapter hit points.
 */
using UnityEngine;
using System;
public class Monster_Shield : Enemy
{
    [CNName("持盾攻击点")]
    public Transform shootShieldTarPos;
    [CNName("盾牌血量")]
    public int ShieldHp;
    [CNName("关卡等级增加血量")]
    public int ShieldAddHpWithLV;

    [CNName("移动攻击特效")]
    public GameObject moveAttackEffect;
    [CNName("盾牌")]
    public GameObject ShieldObj;
    [CNName("面包")]
    public GameObject BreadObj;

    public AnimatorEvent shieldBreakEffect;
    public GameObject doubtEffect;
    public GameObject angryEffect;
    [NonSerialized]
    public bool beShieldIng = false;
    int curShieldHp;

    protected override void SubOnEnable()
    {
        // e.g. ShieldHp 50 and ShieldAddHpWithLV 10 at chapter level 2 give 70 for the shield,
        // curHp and maxHp, so the hp bar shows the shield.
        curShieldHp = ShieldHp + (ShieldAddHpWithLV * Data.self.GetChapterLv());
        curHp = curShieldHp;
        maxHp = curShieldHp;
        beShieldIng = true;
        if(ShieldObj) ShieldObj.SetActive(true);
        if (BreadObj) BreadObj.SetActive(true);
    }

    public override void SetComeState()
    {
        myAnimator.Play("Walk", -1, 0F);
        curStateType = StateEnum.Walk;
    }

    /// <summary>
    /// Once unshielded, angryEffect is shown only while the MoveAttack or Attack clip is current
    /// and hidden otherwise.
    /// </summary>
    void UpdateExpression()
    {
        if (beShieldIng) return;  
        if (curAnimatorStateInfo.IsName("MoveAttack") || curAnimatorStateInfo.IsName("Attack"))
        {
            if (!angryEffect.activeSelf) angryEffect.SetActive(true);
        }
        else
        { if (angryEffect.activeSelf) angryEffect.SetActive(false); }
    } 

    protected override bool IsCanReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0)
    {
        if (beShieldIng)
        { 
            // A negative shield refuses the hit unchanged; exactly 0 still passes into the
            // subtraction below.
            if (curShieldHp < 0) return false;

            curHp -= attack;
            curShieldHp -= attack;

            SetTurnRed();

            if (!Data.self.isDirectStart) myShowHpBar.ChangeBloodBar();

            // e.g. a shield of 20 hit for 25 drops to -5, so the bar hides and ShieldBreak starts;
            // later hits stop at the check above.
            if (curShieldHp <= 0)
            {
                if (!Data.self.isDirectStart) myShowHpBar.SetBloodDisappear();
                SetState(StateEnum.ShieldBreak);
            }

            // While shielded, the method returns false on every path, so the hit is refused for
            // the caller.
            return false;
        }

        return true;
    } 

    protected override void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
    {
        // Red only flashes the monster; other hurt types take effect only during MoveAttack, and
        // only FlyAway, Down and HardHurt.
        if (hurtType == HurtType.Red)
        {
            SetTurnRed();
            return;
        }

        if (curStateType == StateEnum.MoveAttack)
        {
            switch (hurtType)
            {
                case HurtType.FlyAway:
                case HurtType.Down:
                case HurtType.HardHurt:
                    {
                        base.SetHurtTypeBuff(hurtType, force, debuffTm);
                    }
                    break;
            }
        }
    }

    public override Vector3 GetShootTarPos()
    {
        // Shots aim at the shield point while shield hit points remain, and at the base target
        // afterwards.
        if (curShieldHp > 0)
        {
            return shootShieldTarPos.position;
        }

        return base.GetShootTarPos(); 
    }

    public override void GetAttackI()
    {
        // Slot 1 while shielded, 0 after; attackCD starts at that slot's skillCd, so attacks needs
        // at least two entries.
        if (beShieldIng) 
        {
            curAttackI = 1;
        }
        else
        {
            curAttackI = 0;
        } 
        attackCD = attacks [curAttackI].skillCd;
    }

    /// <summary>
    /// Replaces the shield-based hit points with the chapter-level hit points from
    /// attributeDataConf, at full health.
    /// </summary>
    public void SetHp()
    {
        maxHp = attributeDataConf.GetHp(Data.self.GetChapterLv());
        curHp = maxHp;
    }

    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        if (beShieldIng) return false;
        return base.GetIsCanBeAdsorption(tornado);
    }

    public override bool CreateBubble()
    {
        if(beShieldIng) return false;

        return base.CreateBubble();
    }
}

/// <summary>
/// A charge attack: it moves forward at moveAttackSpeed with moveAttackEffect shown. On reaching
/// the target it drops the shield, moves to slot 0 and the normal hit points, hits the move target
/// with moveAttackHurtType and goes Idle.
/// </summary>
public class MoveAttackShield : StateMachineBehaviour
{
    private Monster_Shield target;
    public int moveAttackSpeed;
    public HurtType moveAttackHurtType;
    //动画状态进入的时候调用
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }
        target.moveAttackEffect.gameObject.SetActive(true);
    }
    //每次更新
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.MoveAttack)
            return;
        target.myTF.Translate(Vector3.forward * moveAttackSpeed * Tool.deltaTime);
        // Keeps the effect on for every frame of the charge.
        if (!target.moveAttackEffect.activeSelf) target.moveAttackEffect.gameObject.SetActive(true);
        if (target.CheckAttackTargetInRect())
        {
            // The shield is cleared before GetAttackI, because that call picks the slot from
            // beShieldIng.
            target.beShieldIng = false;
            target.GetAttackI();
            target.SetHp();
            target.moveTargetObj.SetReceiveAttack(target.GetDamage(), Vector3.zero, false, moveAttackHurtType);
            target.SetState(Enemy.StateEnum.Idle);
        } 
    }

    //动画状态离开的时候调用
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The effect is hidden on exit whether or not the charge reached its target.
        target.moveAttackEffect.gameObject.SetActive(false);
    }
}

/// <summary>
/// Restarts the shield-break effect on entry and advances it in step with this clip; when the clip
/// ends it moves to ShieldDoublt.
/// </summary>
public class ShieldBreakShield : StateMachineBehaviour
{
    private Monster_Shield target;

    //动画状态进入的时候调用
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }
        target.shieldBreakEffect.SetInit();
    }
    //每次更新
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.ShieldBreak)
            return;
        target.shieldBreakEffect.UpdateAnima(stateInfo);

        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.ShieldDoublt);
        }
    }
}

/// <summary>
/// Shows doubtEffect on entry. At the clip's end it charges if the target is in range; otherwise it
/// drops the shield the same way MoveAttack does on contact, but without striking.
/// </summary>
public class ShieldDoubltShield : StateMachineBehaviour
{
    private Monster_Shield target;

    //动画状态进入的时候调用
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }
        target.doubtEffect.gameObject.SetActive(true);
    }
    //每次更新
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.ShieldDoublt)
            return;
        if (stateInfo.normalizedTime >= 1)
        {
            if (target.CheckAttackTargetInRect())
            {
                target.SetState(Enemy.StateEnum.MoveAttack);
            }
            else
            {
                target.beShieldIng = false;
                target.GetAttackI();
                target.SetHp();
                target.SetState(Enemy.StateEnum.Idle);
            }
        }
    }
}

/// <summary>
/// Walks toward the move target, at moveSpeedWithShield while shielded and MoveSpeed otherwise. It
/// goes Idle when the target is lost, when the target comes in range, or when the walk time ends.
/// </summary>
public class WalkShield : StateMachineBehaviour
{
    /// <summary>
    /// A far-off stop time, so an unshielded walk never ends on time alone.
    /// </summary>
    const float MAX_VAL = 10000000F;
    private Monster_Shield target;
    public float moveTm;
    float moveStopTm;
    public float moveSpeedWithShield;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }
        animator.SetFloat("ShieldValue", target.beShieldIng ? 1 : 0);
        // e.g. moveTm 2 at Tool.time 10 stops at 12 while shielded; unshielded it stops at 10 +
        // 10000000.
        moveStopTm =  target.beShieldIng ? (Tool.time + moveTm) : (Tool.time + MAX_VAL);
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Walk)
            return;
        // Losing the target and reaching it both lead to Idle, where IdleShield decides whether to
        // attack or walk again.
        if (!target.CheckMoveTarget())
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
        else if (target.CheckAttackTargetInRect())
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
        else
        { 
            target.myTF.Translate(Vector3.forward * (target.beShieldIng ? moveSpeedWithShield : target.MoveSpeed) * Tool.deltaTime);
            if (Tool.time >= moveStopTm)
            {
                target.SetState(Enemy.StateEnum.Idle);
            }
        }
    }
}
