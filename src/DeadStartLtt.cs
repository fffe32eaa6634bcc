using UnityEngine;

public class DeadStartLtt : StateMachineBehaviour
{
    private RabbitLyy rb;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rb = animator.GetComponentInParent<RabbitLyy>();
		// Hides qiqiuObj as soon as the death sequence begins.
		rb.qiqiuObj.SetActive (false);
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (rb.curStateType != RabbitBase.StateEnum.Death)
        {
            return;
        }
        // After one full play it hands over to DeadMid, the descent handled by DeadLoopLtt.
        if (stateInfo.normalizedTime >= 1)
        {
			rb.SetState (RabbitBase.StateEnum.DeadMid);
        }
    }
}
