/*
 * Attack state for a RabbitNyy whose clip loops. Each frame in Attack it falls back to Move when
 * the rabbit is off screen, its enemy is missing or dead, or shootTm passes shootDuration.
 * Otherwise it turns normalAttack on inside the window from startNormalAnim to endNormalAnim of
 * every loop and off after it.
 */
using UnityEngine;

public class AttackNtt : StateMachineBehaviour
{
    private RabbitNyy rb;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rb = animator.GetComponentInParent<RabbitNyy>();
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (rb.curStateType != RabbitBase.StateEnum.Attack||Data.self.isOnBoard)
        {
            return;
        }

		if (CheckOutOffScreen ()) {
			rb.SetState (RabbitBase.StateEnum.Move);
			return;
		}

		if (rb.curAttackEnemy == null || rb.curAttackEnemy.isDead) {
			rb.SetState (RabbitBase.StateEnum.Move);
			return;
		}
		rb.shootTm += Tool.deltaTime;
		if (rb.shootTm > rb.shootDuration && rb.perShootTime>0) {
			rb.SetState (RabbitBase.StateEnum.Move);
		}

		// Truncating gives the completed loop count, so subtracting it leaves the phase within the
		// current loop. For normalizedTime 2.4, index is 2 and the phase is 0.4, so the window
		// repeats each loop.
		int index = (int)(stateInfo.normalizedTime / 1);
		// Testing activeSelf makes the activation happen once per window without a separate flag.
		if (stateInfo.normalizedTime - index >= rb.startNormalAnim && stateInfo.normalizedTime - index < rb.endNormalAnim && !rb.normalAttack.activeSelf)
        {
			rb.normalAttack.SetActive (true);
        }
		else if (stateInfo.normalizedTime - index >= rb.endNormalAnim)
        {
			rb.normalAttack.SetActive (false);
        }
    }
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (rb.curStateType != RabbitBase.StateEnum.Attack) {
			rb.normalAttack.SetActive (false);
		}
	}

	/// <summary>
	/// Returns false only when a player exists, the rabbit is within maxDisFormPlayer of moveTar
	/// along z and it is inside the camera view. Otherwise it starts DoMove toward moveTar first.
	/// </summary>
	private bool CheckOutOffScreen(){
		if (Data.self.CurPlayer != null) {
			var tRabbit = rb.myTF.position;
			if (Mathf.Abs(tRabbit.z - rb.moveTar.position.z) < rb.maxDisFormPlayer) {
				if (CameraMgr.self.IsInCameraView3 (rb.myTF.position.z,rb.myTFWidth)) {
					return false;
				}
			}
		}
		rb.DoMove (rb.moveTar);
		return true;
	}
}
