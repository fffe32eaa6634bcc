using UnityEngine;

public class FlyRabbit : StateMachineBehaviour
{
    private RabbitBase rb;
    private float cd;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rb = animator.GetComponentInParent<RabbitBase>();
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (rb.curStateType != RabbitBase.StateEnum.Fly)
        {
            return;
        }
		// Moves toward flyTarget and calls Dead once within one unit, with no other exit.
		if (Vector3.Distance (rb.myTF.position, rb.flyTarget.position) > 1) {
			rb.myTF.position = Vector3.MoveTowards (rb.myTF.position, rb.flyTarget.position, rb.flySpeed * Tool.deltaTime);
		} else {
			rb.Dead ();
		}
    }
}
