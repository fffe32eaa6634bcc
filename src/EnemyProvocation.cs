/*
 * Animator state behaviour that returns the Enemy from Provocation to Idle once the provocation
 * clip has played through. The exit override only calls the base method.
 */
using UnityEngine;

public class EnemyProvocation : StateMachineBehaviour
{
    private Enemy target;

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
        if (target.curStateType != Enemy.StateEnum.Provocation)
        {
            return;
        }
        // Runs every frame while curStateType is Provocation; LangYaBangEnemyCombo, for one, sends
        // the enemy here when its combo ends.
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);

    }
}
