/*
 * Runs the attack state of a rabbit that stays beside the player. Entering turns on normalAttack
 * and zeroes shootTm. Each frame in Attack, it hands off to DoMove when the player is missing, too
 * far away or moving. Otherwise it stops forward motion, faces the player's look direction, and
 * returns to Move once the clip completes.
 */
using UnityEngine;

public class AttackMtt : StateMachineBehaviour
{
    private RabbitBase rb;
	private float cd;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rb = animator.GetComponentInParent<RabbitBase>();
        rb.normalAttack.SetActive(true);
		rb.shootTm = 0;
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (rb.curStateType != RabbitBase.StateEnum.Attack||Data.self.isOnBoard)
        {
            return;
        }
		if (CheckOutOffPlayer ()) {
			return;
		}
		if (CheckPlayerMove ()) {

		} else {
			// With the player standing still, the Foward parameter is zeroed and the rabbit faces
			// the same way as the player.
			animator.SetFloat ("Foward",0);
			rb.SetRotation (Data.self.CurPlayer.IsLookRight);
		}
		if (stateInfo.normalizedTime >= 1)
        {
            rb.SetState(RabbitBase.StateEnum.Move);
        }
    }

	/// <summary>
	/// normalAttack is turned off only when the logical state has left Attack, so leaving the
	/// animator state while still in Attack keeps it on.
	/// </summary>
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (rb.curStateType != RabbitBase.StateEnum.Attack) {
			rb.normalAttack.SetActive (false);
		}
	}

	private bool CheckPlayerMove(){
		if (Data.self.CurPlayer != null && Data.self.CurPlayer.isMove) {
			rb.DoMove (rb.moveTar);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returning true skips the rest of the update. With no player nothing else happens; when the z
	/// gap to moveTar reaches distanceWithHero, DoMove is also started.
	/// </summary>
	private bool CheckOutOffPlayer(){
		if(Data.self.CurPlayer == null){
			return true;
		}
		var tRabbit = rb.myTF.position;
		if (Mathf.Abs(tRabbit.z-rb.moveTar.position.z) >= rb.distanceWithHero) {
			rb.DoMove (rb.moveTar);
			return true;
		}
		return false;
	}
}
