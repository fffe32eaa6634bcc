using UnityEngine;

public class AttackFtt : StateMachineBehaviour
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
		// Does nothing when this is not the active state or while Data.self.isOnBoard is set.
		if (rb.curStateType != RabbitBase.StateEnum.Attack||Data.self.isOnBoard)
        {
            return;
        }
		// isCreatBomb keeps the bomb to one per attack once attackAnimPoint is reached.
		if (stateInfo.normalizedTime >= rb.attackAnimPoint && !rb.isCreatBomb)
        {
			rb.CreatBomb ();
        }
		if (stateInfo.normalizedTime >= 1) {
			rb.DoAttackEnd ();
		}
    }
}
