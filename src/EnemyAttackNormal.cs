/*
 * Runs a generic enemy attack. Entry activates the skill picked by curAttackI. Updates pace the
 * animator by the skill's speed curve. Once the skill object is inactive, the enemy returns to
 * Idle, or to Provocation for three listed biont types. Exit switches the skill off if it is still
 * active.
 */
using UnityEngine;

public class EnemyAttackNormal : StateMachineBehaviour {

	Enemy target;
	NormalSkill attack;

	// Use this for initialization
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			target = animator.transform.parent.GetComponent<Enemy> ();
		}

		attack = target.attacks [target.curAttackI];
		attack.gameObject.SetActive (true);
	}

	// Update is called once per frame
	override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		// 不是攻击状态，跳出
		if (target.curStateType != Enemy.StateEnum.Attack) {
			return;
		}

		if (animator.speed > 0) {
			animator.speed = attack.SkillAnimSpeed.Evaluate (stateInfo.normalizedTime);
		}

		if (!attack.gameObject.activeSelf) {
			// Speed goes back to 1 so the curve's last value does not carry into the next state.
			animator.speed = 1;
			if (target.biontType == BiontType.举牌狼 || target.biontType == BiontType.巫师狼 || target.biontType == BiontType.垃圾桶狼) {
				target.SetState (Enemy.StateEnum.Provocation);
			} else {
				target.SetState (Enemy.StateEnum.Idle);
			}
		}
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (attack != null) {
			if (attack.gameObject.activeSelf) {
				attack.gameObject.SetActive (false);
			}
		}
	}
}
