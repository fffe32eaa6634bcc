using UnityEngine;

public class DeadLoopLtt : StateMachineBehaviour
{
    private RabbitLyy rb;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rb = animator.GetComponentInParent<RabbitLyy>();
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (rb.curStateType != RabbitBase.StateEnum.DeadMid)
        {
            return;
        }

		// Descends at landSpeed until within landheight above the player's y. With no player it
		// lands at once.
		if (Data.self.CurPlayer != null) {
			var tRabbit = rb.myTF.position;
			// Example: landheight 2 with the player at y 0 keeps it falling while above y 2.
			if (tRabbit.y > rb.landheight+Data.self.CurPlayer.myTF.position.y) {
				rb.myTF.position = rb.myTF.position - new Vector3 (0, rb.landSpeed * Tool.deltaTime, 0);
				return;
			}
		}
		rb.SetState (RabbitBase.StateEnum.DeadEnd);
    }
}
