/*
 * Runs an enemy's attack animation. Entering "Attack0" activates the skill object picked by
 * curAttackI. "AttackPre" sets AttackStepI to 1 once its clip has played through. Other states
 * pace the animator with the skill's speed curve; past the clip's end, the enemy returns to Idle
 * and the skill object is switched off.
 */
using UnityEngine;

public class BruceLeeEnemyAttack : StateMachineBehaviour {

	Enemy target;
	NormalSkill attack;

	// Use this for initialization
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			target = animator.transform.parent.GetComponent<Enemy> ();
		}

		if (stateInfo.IsName ("Attack0")) {
			// attack is assigned only here, so it stays null until an "Attack0" state has been
			// entered.
			attack = target.attacks [target.curAttackI];
			attack.gameObject.SetActive (true);
		}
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

		if(stateInfo.IsName("AttackPre"))
		{
			if (stateInfo.normalizedTime >= 1) {
				animator.SetInteger ("AttackStepI", 1);
			}
		}
		else
		{
			if (animator.speed > 0) {
				// The curve is sampled at clip progress, so at normalizedTime 0.5 the speed is the
				// curve's value at 0.5. The speed > 0 check leaves a paused animator untouched.
				animator.speed = attack.SkillAnimSpeed.Evaluate (stateInfo.normalizedTime);
			}

			if (stateInfo.normalizedTime > 1) {
				animator.speed = 1;
				target.SetState (Enemy.StateEnum.Idle);

				if(attack != null && attack.gameObject.activeSelf)
				{
					attack.gameObject.SetActive(false);
				}
			}
		}
	}

	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

	}
}
