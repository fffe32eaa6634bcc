using UnityEngine;

/// <summary>
/// Walks the enemy while its state is Walk. It sends the enemy to Idle when there is no target, or
/// when the target is in attack range and the enemy is on camera. Otherwise it moves the enemy
/// forward with its shadow shown. Alongside, a looping walk sound starts once per entry and stops
/// if the enemy leaves camera view, and the weapon effect is kept on; exit undoes both.
/// </summary>
public class BruceLeeEnemyWalk2 : StateMachineBehaviour {

	BruceLeeEnemy target;
	/// <summary>
	/// True once the walk sound has been started during this entry. It is cleared on entry and when
	/// the sound is stopped off camera.
	/// </summary>
	bool beWalkAC;

	// Use this for initialization
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			target = animator.transform.parent.GetComponent<BruceLeeEnemy> ();
		}

		beWalkAC = false;
	}

	// Update is called once per frame
	override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		// 不是走动状态，跳出
		if (target.curStateType != Enemy.StateEnum.Walk) {
			return;
		}

		if (!target.CheckMoveTarget ()) {//如果没有目标
			target.SetState (Enemy.StateEnum.Idle);
		} else if (target.CheckAttackTargetInRect () && target.GetBeInCamera ()) {//如果攻击范围内并且在镜头内
			target.SetState (Enemy.StateEnum.Idle);
		} else {
			// Moves along the enemy's own forward axis. For example, MoveSpeed 4 over a 0.05 s
			// frame moves it 0.2 units.
			target.myTF.Translate (Vector3.forward * target.MoveSpeed * Tool.deltaTime);
			target.shadowTF.gameObject.SetActive (true);
			target.SetShadowPos ();
		}

		if (!beWalkAC) {
			beWalkAC = true;
			SoundSpecialEffectMgr.instance.SetPlaySpecialEffectAC (target.walkAC, true, AudioClipScene.Game);
		}
		if (beWalkAC) {
			if (!CameraMgr.self.IsInCameraView (target.myTF.position.z)) {
				beWalkAC = false;
				SoundSpecialEffectMgr.instance.SetCloseSpecialEffectAC (target.walkAC);
			}
		}
		if (!target.shuangJieGunEffect.activeSelf) {
			target.shuangJieGunEffect.SetActive (true);
		}
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		SoundSpecialEffectMgr.instance.SetCloseSpecialEffectAC (target.walkAC);
		target.shuangJieGunEffect.SetActive (false);
	}
}
