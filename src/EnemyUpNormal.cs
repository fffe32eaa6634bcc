/*
 * Animator state behaviour that sends the Enemy from Up to Idle once the Up clip has finished; in
 * this code, both Down and FlyAway hand off to Up.
 */
using UnityEngine;

public class EnemyUpNormal : StateMachineBehaviour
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
        if (target.curStateType != Enemy.StateEnum.Up)
        {
            return;
        }
        // Ends the Up state after one full play of its clip.
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
    }
}
