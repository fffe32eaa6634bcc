/*
 * Drives a rabbit's attack animation state. On enter it caches the RabbitLyy and zeroes its
 * shootTm. Then, each frame while the rabbit's logical state is Attack and the player is not on
 * board, it falls back to Move when the rabbit is off screen, loses its enemy, closes on the enemy
 * or runs past shootDuration. Inside the clip window from startNormalAnim to endNormalAnim it
 * swaps selfBomb for normalAttack. After the window it swaps them back and returns to Move.
 */
using UnityEngine;

public class AttackLtt : StateMachineBehaviour
{
    private RabbitLyy rb;
	/// <summary>
	/// Makes the swap into normalAttack happen once per entry into the state; it is cleared on
	/// enter and after the window ends.
	/// </summary>
	private bool isAttack;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rb = animator.GetComponentInParent<RabbitLyy>();
		isAttack = false;
		rb.shootTm = 0;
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

		Vector3 pos = rb.curAttackEnemy.myTF.position;
		// A near enemy ends the attack only after the clip has played through once. Only z is
		// compared, and any enemy z below the rabbit's z plus bombDis counts as near.
		if (pos.z-rb.myTF.position.z<rb.bombDis && stateInfo.normalizedTime > 1) {
			rb.SetState (RabbitBase.StateEnum.Move);
			return;
		}
		rb.shootTm += Tool.deltaTime;
		if (rb.shootTm > rb.shootDuration && rb.perShootTime>0) {
			rb.SetState (RabbitBase.StateEnum.Move);
		}

		if (stateInfo.normalizedTime >= rb.startNormalAnim && stateInfo.normalizedTime < rb.endNormalAnim && !isAttack)
        {
			rb.selfBomb.SetActive (false);
			rb.normalAttack.SetActive (true);
            isAttack = true;
        }
		else if (stateInfo.normalizedTime >= rb.endNormalAnim)
        {
            rb.SetState(RabbitBase.StateEnum.Move);
            isAttack = false;
			rb.selfBomb.SetActive (true);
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
	/// along z and it is inside the camera view. In every other case it first starts DoMove toward
	/// moveTar.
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
