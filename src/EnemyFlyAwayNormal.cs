/*
 * Animator state behaviour that sends the Enemy from FlyAway to Up once the FlyAway clip has
 * played through once. It does nothing while another state is current.
 */
using UnityEngine;

public class EnemyFlyAwayNormal : StateMachineBehaviour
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
        // The Enemy's own state field, not the Animator's current state, decides whether this
        // behaviour acts.
        if (target.curStateType != Enemy.StateEnum.FlyAway)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Up);
        }
    }
}
