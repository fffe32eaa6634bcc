/*
 * When the enemy starts to fall, this plays an optional sound and hides its ball object. Once the
 * clip has played through, it hands the enemy to FlyDown. Updates do nothing unless the enemy's
 * own state is DownPre.
 */
using UnityEngine;

public class BruceLeeEnemyDownPre : StateMachineBehaviour {

	BruceLeeEnemy target;

	public AudioClip qiqiuBOMAC;

	// Use this for initialization
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			target = animator.transform.parent.GetComponent<BruceLeeEnemy> ();
		}
		if (qiqiuBOMAC) {
			SoundEffectMgr.self.SetPlayEffectAC (qiqiuBOMAC);
		}
		if (target.ball) {
			target.ball.SetActive (false);
		}
	}
	
	// Update is called once per frame
	override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		if (target.curStateType != Enemy.StateEnum.DownPre) {
			return;
		}

		if (stateInfo.normalizedTime >= 1) {
			target.SetState (Enemy.StateEnum.FlyDown);
		}
	}
}
