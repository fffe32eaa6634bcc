/*
 * Idle behaviour for the rhino enemy. Each update in the Idle state it asks for a new attack
 * target when there is nothing to move toward. It attacks when the target is inside the attack
 * rect and otherwise switches to Walk.
 */
using UnityEngine;

//犀牛型奇怪
//通用待机动画（往前摇头）

public class XiChenQIEnemyIdle : StateMachineBehaviour 
{
    private XiChenQiEnemy target;

    private void GetEnemyState(Animator animator)
    {
        target = animator.transform.parent.GetComponent<XiChenQiEnemy>();
    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            GetEnemyState(animator);
        }

    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Idle)
        {
            return;
        }
        // With no move target it only asks for a new one and waits for the next update.
        if (!target.CheckMoveTarget())
        {
            target.SetAttackTarget();
            return;
        }

        if (target.CheckAttackTargetInRect())
        {
            SetAttack(animator, stateInfo, layerIndex);
        }
        else
        {
            target.SetState(Enemy.StateEnum.Walk);
        }
    }

    /// <summary>
    /// Only fires once attackCD has run down; otherwise the enemy stays idle and the check repeats
    /// next update.
    /// </summary>
    protected virtual void SetAttack(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target.attackCD <= 0)
        {
            // Skill 1 needs a rabbit. The nearest free one is stored as rabbitTarget, and
            // IsSkyRabbit tells the animator whether it is airborne. Setting isFly keeps
            // GetTargetRabbit and GetAttackI from choosing that rabbit again.
            if (target.curAttackI == 1)
            {
                RabbitBase rabbitTarget = target.GetTargetRabbit();
                if (rabbitTarget != null)
                {
                    if (rabbitTarget.isSky)
                    {
                        animator.SetBool("IsSkyRabbit", true);
                    }
                    else
                    {
                        animator.SetBool("IsSkyRabbit", false);
                    }
                    target.rabbitTarget = rabbitTarget;
                    rabbitTarget.isFly = true;
                }
                else
                {
                    // With no free rabbit, the attack falls back to skill 0.
                    target.curAttackI = 0;
                }
            }

            target.SetState(Enemy.StateEnum.Attack);
           
        }
    }

}
