/*
 * Brings a ground-drilling enemy up out of the ground. Entry stops the looping sound and plays a
 * jump sound. It also marks the enemy entered, swaps the moving effect for the entry effect, and
 * enables its body, colliders and gravity. Once the clip finishes, the enemy becomes vulnerable,
 * goes to Idle and shows its shadow if it has one.
 */
using UnityEngine;

public class DrillGroundEnemyEnter : StateMachineBehaviour {

	EnemyDrillGround target;

	public AudioClip jumpAudio;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target == null) {
			target = animator.transform.parent.GetComponent<EnemyDrillGround> ();
		}
		SoundEffectMgr.self.SetPlayloopAC (false);
		SoundEffectMgr.self.SetPlayEffectAC(jumpAudio);
		// DrillGroundEnemyWalk reads this flag to send the enemy to Idle instead of back to Enter
		// when in range.
		target.isEnter = true;
		if (target.yidongeffect) {
			target.yidongeffect.SetActive (false);
		}
		if (target.entereffect) {
			target.entereffect.SetActive (true);
		}

		target.body.gameObject.SetActive (true);
		target.thisCapsuleCollider.enabled = true;
		target.thisBoxCollider.enabled = true;
		target.myRigidbody.useGravity = true;
	}

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		// 不是进场状态，跳出
		if (target.curStateType != Enemy.StateEnum.Enter) {
			return;
		}

		if (stateInfo.normalizedTime >= 1) {
			target.BeInvincible = false;
			target.SetState (Enemy.StateEnum.Idle);
			if (target.shadowTF) {
				target.shadowTF.gameObject.SetActive (true);
			}
		}
	}
}
