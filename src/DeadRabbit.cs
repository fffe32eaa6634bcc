using UnityEngine;

public class DeadRabbit : StateMachineBehaviour
{
    private RabbitBase rb;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rb = animator.GetComponentInParent<RabbitBase>();
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (rb.curStateType != RabbitBase.StateEnum.Death)
        {
            return;
        }
        // Calls Dead once a full play of the death clip has finished.
        if (stateInfo.normalizedTime >= 1)
        {
            rb.Dead();
        }
    }
}
