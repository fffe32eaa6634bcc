/*
 * Animator state behaviour for Idle. When the Enemy has a move target, it attacks if the target is
 * in range and the attack is off cooldown, and otherwise it walks. 狼牙棒狼 enemies also run
 * CheckLYBComboPDG on each frame that gets past the move-target check.
 */
using UnityEngine;

public class EnemyIdleNormal : StateMachineBehaviour
{
    protected Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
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
        // Without a move target the enemy stays idle, and the 狼牙棒狼 check is skipped.
        if (!target.CheckMoveTarget())
        {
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

        if (target.biontType == BiontType.狼牙棒狼)
        {
            target.CheckLYBComboPDG();
        }
    }

    /// <summary>
    /// Virtual hook: the base version stays in Idle while attackCD is above zero and retries on the
    /// next frame.
    /// </summary>
    protected virtual void SetAttack(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target.attackCD <= 0)
        {
            target.SetState(Enemy.StateEnum.Attack);
        }
    }
}
