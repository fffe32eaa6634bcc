/*
 * Lifts a BOSS_lpz for a fixed time, then marks a landing spot at the player and switches it to
 * the Down state.
 */
using UnityEngine;
using DG.Tweening;
#region UpBoss_lpz
public class UpBoss_lpz : StateMachineBehaviour {
	BOSS_lpz target;
	public Vector3 moveTarget;
	public float moveSpeed;
	float endMoveTm = 0;
	public GameObject yuJing;
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			target = animator.transform.parent.GetComponent<BOSS_lpz> ();
		}

		//计算用时多久
		float moveTm = moveTarget.magnitude / moveSpeed;
		// Duration is the length of moveTarget divided by moveSpeed; for example, 10 units at 5
		// gives 2 s.
		endMoveTm = moveTm + Tool.time;
		// Gravity, shadow and isInSky are changed for the airborne phase and are not restored in
		// this state.
		target.myRigidbody.useGravity = false;
		target.shadowTF.gameObject.SetActive (false);
		target.isInSky = true;
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.Up) {
			return;
		}

		if (Tool.time >= endMoveTm) {
			// The landing point is taken once, from where the player stands when the rise ends.
			target.downTargetPos = Data.self.CurPlayer.myTF.position;
			Data.self.objectPool.SetSpawn (yuJing, target.downTargetPos, Quaternion.identity);
			target.SetState (Enemy.StateEnum.Down);
		} else {
			// Moves along moveTarget's direction in the boss's local space.
			target.myTF.Translate(moveTarget.normalized * moveSpeed * Tool.deltaTime, Space.Self);
		}
	}
}
#endregion
