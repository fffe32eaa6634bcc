/*
 * Drops the enemy at fallDownSpeed each frame while its state is FlyDown, keeping its shadow shown
 * and placed under it. The first frame its height reaches the player's, it switches to Land. An
 * optional sound plays on entry.
 */
using UnityEngine;

public class BruceLeeEnemyFlyDown : StateMachineBehaviour {

	BruceLeeEnemy target;

	public float fallDownSpeed;
	public AudioClip flyDownAC;
	// Use this for initialization
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			target = animator.transform.parent.GetComponent<BruceLeeEnemy> ();
		}
		if (flyDownAC) {
			SoundEffectMgr.self.SetPlayEffectAC (flyDownAC);
		}
	}
	
	// Update is called once per frame
	override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		if (target.curStateType != Enemy.StateEnum.FlyDown) {
			return;
		}

		// Translate moves along the enemy's own axes by default. For example, speed 10 over a 0.02
		// s frame lowers it by 0.2 units.
		target.myTF.Translate (Vector3.down * fallDownSpeed * Tool.deltaTime);
		target.shadowTF.gameObject.SetActive (true);
		target.SetShadowPos ();

		Vector3 targetPos = target.myTF.position;
		// Only y is compared, so the switch fires on the first frame the enemy is at or below the
		// player's height.
		if (targetPos.y <= Data.self.CurPlayer.myTF.position.y) {
			target.SetState (Enemy.StateEnum.Land);
		}
	}
}
