/*
 * Drives a boss attack animation state. On entry it turns on the skill object chosen by the
 * enemy's curAttackI. While the state runs, it sets animator speed from that skill's curve, and it
 * treats the skill object switching itself off as the end of the attack: attack 0 goes to Idle and
 * attack 1 goes to Back.
 */
using UnityEngine;

public class AttackBoss_lpz : StateMachineBehaviour
{
	private Enemy target;

	private NormalSkill attack;

	public AttackBoss_lpz()
	{
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Enemy>();
		}
		attack = target.attacks[target.curAttackI];
		attack.gameObject.SetActive(true);
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
		}
		else if (target.curStateType == Enemy.StateEnum.Attack)
		{
			// A speed of zero stays zero, so a paused animator is not restarted by the curve.
			if (animator.speed > 0f)
			{
				animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
			}
			if (!attack.gameObject.activeSelf)
			{
				// The speed is reset here because it applies to the whole animator, so the curve's
				// last value would otherwise carry into the next state.
				animator.speed = 1f;
				if (target.curAttackI == 0)
				{
					target.SetState(Enemy.StateEnum.Idle);
					return;
				}
				if (target.curAttackI == 1)
				{
					target.SetState(Enemy.StateEnum.Back);
				}
			}
		}
	}

	/// <summary>
	/// Turns the skill off if the state is left before the skill switched itself off.
	/// </summary>
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (attack != null && attack.gameObject.activeSelf)
		{
			attack.gameObject.SetActive(false);
		}
	}
}
