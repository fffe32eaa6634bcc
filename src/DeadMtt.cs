using UnityEngine;

public class DeadMtt : StateMachineBehaviour
{
    private RabbitMyy rb;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rb = animator.GetComponentInParent<RabbitMyy>();
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (rb.curStateType != RabbitBase.StateEnum.Death)
        {
            return;
        }
		// Falls toward landheight above the player, then calls Dead. With no player it dies
		// immediately.
		if (Data.self.CurPlayer != null) {
			var tRabbit = rb.myTF.position;
			if (tRabbit.y > rb.landheight+Data.self.CurPlayer.myTF.position.y) {
				rb.myTF.position = rb.myTF.position - new Vector3 (0, rb.landSpeed * Tool.deltaTime, 0);
				return;
			}
		}
		rb.Dead ();
    }
}
