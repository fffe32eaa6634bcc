/*
 * While the enemy's state is FlyAway, waits for the clip to play through and then switches the
 * enemy to LandUp. The target is found on the animator's parent the first time it is needed.
 */
using UnityEngine;

public class DrillGroundEnemyFlyAway : StateMachineBehaviour {

	Enemy target;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target == null) {
			target = animator.transform.parent.GetComponent<Enemy> ();
		}
	}

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		if (target.curStateType != Enemy.StateEnum.FlyAway) {
			return;
		}

		if (stateInfo.normalizedTime >= 1) {
			target.SetState (Enemy.StateEnum.LandUp);
		}
	}
}
