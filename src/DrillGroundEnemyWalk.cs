/*
 * Walks a ground-drilling enemy while its state is Walk. Before the enemy has entered, this shows
 * the moving effect and loops a walk sound. With no target, the enemy idles. In attack range on
 * camera, it goes to Enter the first time and to Idle after that. Otherwise it moves forward.
 */
using UnityEngine;

public class DrillGroundEnemyWalk : StateMachineBehaviour {

	EnemyDrillGround target;
	public AudioClip walkAudio;
	/// <summary>
	/// Set only when the walk sound was started, so exit closes the sound only in that case.
	/// </summary>
	bool beWalkAudio;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target == null) {
			target = animator.transform.parent.GetComponent<EnemyDrillGround> ();
		}

		if (!target.isEnter) {
			target.yidongeffect.gameObject.SetActive(true);
		}

		beWalkAudio = false;
	}

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		// 不是走动状态，跳出
		if (target.curStateType != Enemy.StateEnum.Walk) {
			return;
		}
		if(!target.isEnter && !beWalkAudio){
			beWalkAudio = true;
			SoundSpecialEffectMgr.instance.SetPlaySpecialEffectAC(walkAudio, true, AudioClipScene.Game);
		}

		if (!target.CheckMoveTarget ()) {//如果没有目标
			target.SetState (Enemy.StateEnum.Idle);
		} else if (target.CheckAttackTargetInRect () && target.GetBeInCamera ()) {//如果攻击范围内并且在镜头内
				if (target.isEnter) {
					target.SetState (Enemy.StateEnum.Idle);
				} else {
					target.SetState (Enemy.StateEnum.Enter);
				}
		} else {
			target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
		}
	}
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// Because beWalkAudio is cleared on entry, only a sound started during this stay is
		// closed.
		if(beWalkAudio){
			SoundSpecialEffectMgr.instance.SetCloseSpecialEffectAC(walkAudio);
		}
	}
}
