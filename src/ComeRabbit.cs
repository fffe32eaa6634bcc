using UnityEngine;

public class ComeRabbit : StateMachineBehaviour
{
	private float endMoveTm;
    private RabbitBase rb;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rb = animator.GetComponentInParent<RabbitBase>();
		// Travel time to cover enterPosZ. Example: 6 units at speed 3 gives 2 s.
		float time = Mathf.Abs (rb.enterPosZ) / rb.moveSpeed;
		endMoveTm = time + Tool.time;
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (rb.curStateType != RabbitBase.StateEnum.Come)
        {
            return;
        }

		// Clears stand-by and switches to Move once the time is up, otherwise keeps walking
		// forward.
		if (Tool.time >= endMoveTm) {
            rb.IsStandBy = false;
			rb.SetState(RabbitBase.StateEnum.Move);
		} else {
			rb.myTF.Translate (Vector3.forward * rb.moveSpeed * Tool.deltaTime);
		}
    }
}
