/*
 * General aiming attack state. Entering zeroes shootTm and turns on normalAttack. Each frame in
 * Attack it returns to Move when the rabbit is off screen or shootTm passes shootDuration.
 * CheckRotate then faces the rabbit toward its enemy, picks one of four AttackI aim poses from the
 * elevation, and points the first shoot point at the enemy's shoot target.
 */
using UnityEngine;

public class AttackRabbit : StateMachineBehaviour
{
    private RabbitBase rb;
    private float cd;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rb = animator.GetComponentInParent<RabbitBase>();
		rb.shootTm = 0;
        rb.normalAttack.SetActive(true);
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		if (rb.curStateType != RabbitBase.StateEnum.Attack||Data.self.isOnBoard)
        {
            return;
        }
		if (CheckOutOffScreen()) {
			rb.SetState(RabbitBase.StateEnum.Move);
			return;
		}
		rb.shootTm += Tool.deltaTime;
		if (rb.shootTm > rb.shootDuration && rb.perShootTime>0) {
			rb.SetState (RabbitBase.StateEnum.Move);
		}
		CheckRotate ();
    }

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (rb.curStateType != RabbitBase.StateEnum.Attack) {
			rb.normalAttack.SetActive (false);
		}
	}

	/// <summary>
	/// A missing, dead or invincible enemy sends the rabbit back to Move before any aiming.
	/// </summary>
	private void CheckRotate(){
    if (rb.curAttackEnemy == null || rb.curAttackEnemy.isDead || rb.curAttackEnemy.BeInvincible)
        {
			rb.SetState (RabbitBase.StateEnum.Move);
			return;
		}
		//判断左右
        var sub = rb.curAttackEnemy.GetShootTarPos() - rb.myTF.transform.position;
		// Zeroing x keeps only the z and y parts of the offset, so the angle reflects front/back
		// and up/down.
		sub.x = 0;
		float angle = Vector3.Angle (Vector3.forward, sub);
		// Angles over 90 mean the target lies toward negative z. The rabbit then faces the other
		// way and the angle is folded, so 120 becomes 60, leaving an elevation between 0 and 90.
		if (angle > 90) {
			angle = 180 - angle;
			rb.SetRotation (false);
		} else {
			rb.SetRotation (true);
		}
		//判断上下
		if (angle < 15) {
			// Bands are: under 15 gives 0, under 45 gives 1, under 75 gives 2, otherwise 3. For
			// example, 30 degrees selects pose 1.
			rb.myAnimator.SetInteger ("AttackI", 0);
		} else if (angle < 45) {
			rb.myAnimator.SetInteger ("AttackI", 1);
		} else if (angle < 75) {
			rb.myAnimator.SetInteger ("AttackI", 2);
		} else {
			rb.myAnimator.SetInteger ("AttackI", 3);
		}
		// Only the first shoot point is aimed, and only when the array is non-empty.
		if (rb.shootpoint.Length > 0) {
			rb.shootpoint [0].transform.rotation = Quaternion.LookRotation (rb.curAttackEnemy.GetShootTarPos() - rb.shootpoint [0].transform.position);
		}
	}

	/// <summary>
	/// Returns false only when the rabbit is within maxDisFormPlayer of moveTar along z and inside
	/// the camera view. Otherwise it starts DoMove toward the current player's transform and
	/// returns true.
	/// </summary>
	private bool CheckOutOffScreen(){
		var tRabbit = rb.myTF.position;
		if (Mathf.Abs(tRabbit.z - rb.moveTar.position.z) < rb.maxDisFormPlayer) {
			if (CameraMgr.self.IsInCameraView3 (rb.myTF.position.z,rb.myTFWidth)) {
				return false;
			}
		}
		rb.DoMove (Data.self.CurPlayer.myTF);
		return true;
	}
}
