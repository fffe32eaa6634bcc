/*
 * Bicycle-riding enemy that starts its rider and bicycle animators together on entry. It reacts
 * only to Red hurt types, and its death always uses the first death variant.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyBicycle : Enemy {
    public Animator bicycleEnemyAnim;
    public GameObject tuHaoEnemy;

    protected override void SubOnEnable()
    {
    }

    public override void SetComeState()
    {
        myAnimator.Play("Enter", -1, 0f);
        curStateType = StateEnum.Enter;
        bicycleEnemyAnim.Play("Walk", -1, 0f);
    }

    protected override void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
    {
        // Only Red goes to the base handling; every other hurt type is dropped.
        switch (hurtType)
        {
            case HurtType.Red:
                base.SetHurtTypeBuff(hurtType, force, debuffTm);
                break;
                
        }
    }

    public override void GoToDead()
    {
        if (isDead) return;
        isDead = true;
        FinishBuff();
        // The flag is cleared just before it is tested, so curDeadI always ends up 0.
        isHaveDeadLine = false;
        if (isHaveDeadLine)
        {
            curDeadI = 1;
        }
        else {
            curDeadI = 0;
        }
        SetState(StateEnum.Dead);
    }
}
