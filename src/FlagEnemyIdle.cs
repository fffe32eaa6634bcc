/*
 * Idle behaviour for EnemyFlag. The main flag monster, and any follower whose captain has
 * dissolved, attack or walk like a normal enemy. Other followers wait in Idle and start walking
 * when their captain walks. Followers also set the Animator float "Flag" on entry.
 */
using UnityEngine;

public class FlagEnemyIdle : StateMachineBehaviour
{
    private EnemyFlag target;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<EnemyFlag>();
        }
        if (!target.isMainFlgMonster)
        {
            // Flag is 0 when the captain's isDissolve is true and 1 otherwise; the main flag
            // monster leaves it unset.
            animator.SetFloat("Flag", target.captain.isDissolve ? 0 : 1);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // Nothing happens without a move target, even for followers.
        if (target.curStateType != Enemy.StateEnum.Idle || target.moveTargetObj == null)
        {
            return;
        }
        if (target.isMainFlgMonster || target.captain.isDissolve)
        {
            // Only this branch clears BeInvincible; followers whose captain still stands keep
            // their current invincibility.
            target.BeInvincible = false;
            if (target.CheckAttackTargetInRect())
            {
                if (target.attackCD <= 0)
                {
                    target.SetState(Enemy.StateEnum.Attack);
                }
            }
            else
            {
                target.SetState(Enemy.StateEnum.Walk);
            }
        }
        else
        {
            if (target.captain.curStateType == Enemy.StateEnum.Walk)
            {
                target.SetState(Enemy.StateEnum.Walk);
            }
        }
    }
}
