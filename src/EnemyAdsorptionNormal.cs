/*
 * Holds an enemy caught in a tornado. Its shadow is hidden from entry to exit. Each update while
 * the state is Adsorption, the enemy's x, z and rotation are copied from the tornado's
 * middle-center transform, while its own height is kept.
 */
using UnityEngine;

public class EnemyAdsorptionNormal : StateMachineBehaviour {

	Enemy target;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target == null) {
			target = animator.transform.parent.GetComponent<Enemy> ();
		}

		if (target.shadowTF) {
			target.shadowTF.gameObject.SetActive (false);
		}
	}

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		if (target.curStateType != Enemy.StateEnum.Adsorption) {
			return;
		}

		// Keeping the enemy's own y lets it stay at its height while following the tornado
		// horizontally.
		target.myTF.position = new Vector3 (target.tornado.MiddleCenterTF.position.x, target.myTF.position.y, target.tornado.MiddleCenterTF.position.z);
		target.myTF.rotation = target.tornado.MiddleCenterTF.rotation;
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target.shadowTF) {
			target.shadowTF.gameObject.SetActive (true);
		}
	}
}
