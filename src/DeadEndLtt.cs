using UnityEngine;

public class DeadEndLtt : StateMachineBehaviour
{
    private RabbitLyy rb;
    private float cd;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rb = animator.GetComponentInParent<RabbitLyy>();
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (rb.curStateType != RabbitBase.StateEnum.DeadEnd)
        {
            return;
        }
        // Calls Dead once a full play of the clip has finished.
        if (stateInfo.normalizedTime >= 1)
        {
            rb.Dead();
        }
    }
}
