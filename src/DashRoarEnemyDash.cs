/*
 * Dashes the enemy forward while invincible. On entry it sets a deadline from the z gap to the
 * player. Each update, reaching the deadline, or hitting a target inside the attack rect, hands
 * the enemy over to Roar. Otherwise it keeps moving.
 */
using UnityEngine;

public class DashRoarEnemyDash : StateMachineBehaviour {

	Enemy target;

	public float dashSpeed;
	/// <summary>
	/// Absolute Tool.time at which the dash ends even if nothing is hit.
	/// </summary>
	float endDashTm;

	public int dashhurt;
	public int dashHurtWithLevel;
	public HurtType hurtType;
	public AudioClip dashAC;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target == null) {
			target = animator.transform.parent.GetComponent<Enemy> ();
		}
		float endDashTmP;

		Vector3 destPos = target.myTF.position;
		// Time to close the z gap at dashSpeed. For example, a gap of 12 at speed 6 gives 2
		// seconds.
		endDashTmP = Mathf.Abs(destPos.z - Data.self.CurPlayer.myTF.position.z) / dashSpeed;
		endDashTm = endDashTmP + Tool.time;
		target.BeInvincible = true;
	}

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		if (target.curStateType != Enemy.StateEnum.Dash) {
			return;
		}

		if (Tool.time >= endDashTm) {
			target.SetState (Enemy.StateEnum.Roar);
		}
		else if (target.CheckAttackTargetInRect ()) {
			SoundEffectMgr.self.SetPlayEffectAC (dashAC);
			// Damage grows with the chapter level. For example, dashhurt 10, dashHurtWithLevel 3
			// and level 4 give 10 + 4 × 3 = 22.
			target.moveTargetObj.SetReceiveAttack (dashhurt + Data.self.GetChapterLv () * dashHurtWithLevel, Vector3.zero, false, hurtType, 0f, false);
			target.SetState (Enemy.StateEnum.Roar);
		} else {
			target.myTF.Translate(Vector3.forward * dashSpeed * Tool.deltaTime);
		}
	}
}
