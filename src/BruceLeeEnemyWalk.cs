/*
 * Drives a walking enemy through the WalkStepI parameter while its state is Walk. A finished
 * "ZuanJin" clip returns the enemy to Idle. "ZuanChu" sets step 2 if there is no target, or step 1
 * once its clip ends. Otherwise step 2 is set when there is no target or the target is in range on
 * camera, and in any other case the enemy moves forward.
 */
using UnityEngine;

public class BruceLeeEnemyWalk : StateMachineBehaviour {

	Enemy target;

	// Use this for initialization
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			target = animator.transform.parent.GetComponent<Enemy> ();
		}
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

		if (stateInfo.IsName ("ZuanJin")) {//如果钻进地下
			if (stateInfo.normalizedTime > 1) {//钻进地下播放完毕
				target.SetState (Enemy.StateEnum.Idle);
			}
		}
			
		if (stateInfo.IsName ("ZuanChu")) {//如果钻出地下
			if (!target.CheckMoveTarget ()) {//如果没有目标
				animator.SetInteger ("WalkStepI", 2);
				return;
			} 
			if (stateInfo.normalizedTime > 1) {//播放完毕，开始移动
				animator.SetInteger ("WalkStepI", 1);
			}
			// Returning here keeps the enemy from moving while the emerge clip plays.
			return;
		} 

			if (!target.CheckMoveTarget ()) {//如果没有目标
				animator.SetInteger ("WalkStepI", 2);
				return;
			} 
			if (target.CheckAttackTargetInRect () == true && target.GetBeInCamera () == true) {//如果攻击范围内并且在镜头内
				animator.SetInteger ("WalkStepI", 2);
				return;
			}
			
			// Moves along the enemy's own forward axis at MoveSpeed units per second.
			target.myTF.Translate(Vector3.forward * target.MoveSpeed* Tool.deltaTime);
	}
}
