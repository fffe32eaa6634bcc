/*
 * On entry, switches the enemy's shoot target position to its landing value. Every update while
 * the state is Land keeps the shadow under it. Once the clip finishes, the enemy is marked landed
 * and vulnerable, gravity is turned on, and it goes back to Idle.
 */
using UnityEngine;

public class BruceLeeEnemyLand : StateMachineBehaviour {

	BruceLeeEnemy target;

	// Use this for initialization
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			target = animator.transform.parent.GetComponent<BruceLeeEnemy> ();
		}

		target.shoottarpos = target.shootTarPosOnLand;
	}

	// Update is called once per frame
	override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		if (target.curStateType != Enemy.StateEnum.Land) {
			return;
		}

		target.SetShadowPos ();

		if (stateInfo.normalizedTime >= 1) {
			target.isLand = true;
			target.BeInvincible = false;
			target.myRigidbody.useGravity = true;
			target.SetState (Enemy.StateEnum.Idle);
		}
	}
}
