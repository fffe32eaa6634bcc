using UnityEngine;

public class AttackEndFtt : StateMachineBehaviour
{
    private RabbitFyy rb;
	private float cd;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rb = animator.GetComponentInParent<RabbitFyy>();
		rb.shootTm = 0;
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (rb.curStateType != RabbitBase.StateEnum.AttackEnd)
        {
            return;
        }
		// Eases the rotation toward lookQua each frame while the state machine stays in AttackEnd.
		rb.myTF.rotation = Quaternion.Slerp (rb.myTF.rotation, rb.lookQua, 10 * Tool.deltaTime);
    }
}
