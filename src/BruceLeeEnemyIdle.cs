/*
 * Makes the enemy's idle decisions. While its state is Idle and it has a move target, it attacks
 * if the target is in range, or else switches to Walk. Each update also starts a looping walk
 * sound once per entry, stops that sound when the enemy leaves camera view, and keeps the weapon
 * effect on. Exit closes the sound and hides the effect.
 */
using UnityEngine;

public class BruceLeeEnemyIdle : StateMachineBehaviour {

	protected BruceLeeEnemy target;
	/// <summary>
	/// Set once the walk sound has been started during this stay in the state. It is cleared on
	/// entry and whenever the sound is stopped off camera.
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
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		// 不是空闲状态，跳出
		if (target.curStateType != Enemy.StateEnum.Idle) {
			return;
		}

		if (!target.CheckMoveTarget ()) {
			return;
		}

		// 可以攻击
		if (target.CheckAttackTargetInRect () == true) {
			// With the base SetAttack, a target in range while attackCD is still above 0 changes
			// nothing, and the enemy stays idle.
			SetAttack (animator, stateInfo, layerIndex);
		} else {
				target.SetState (Enemy.StateEnum.Walk);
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

	/// <summary>
	/// Derived classes can override this to start the attack differently.
	/// </summary>
	protected virtual void SetAttack(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target.attackCD <= 0) {
			target.SetState (Enemy.StateEnum.Attack);
		}
	}
}
