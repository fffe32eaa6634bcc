/*
 * Starts the pig boss's attacks from Idle. Whenever attackCD has run out, it picks an attack
 * index, sets the animator parameters for Attack and counts one more attack in curAttackTimes.
 */
using UnityEngine;

public class IdleBOSSPig : StateMachineBehaviour
{

    private BOSSPig target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BOSSPig>();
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

        // The state type is not changed here, only the animator parameters. So while attackCD
        // stays at or below zero and the boss is still in Idle, this block can run again on later
        // frames.
        if (target.attackCD <= 0)
        {
            target.GetAttackI();
            target.SetAnimParam(Enemy.StateEnum.Attack);
            target.curAttackTimes += 1;
        }
    }
}
