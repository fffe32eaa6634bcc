using UnityEngine;

/// <summary>
/// Makes the boss invincible for the roar. After the clip finishes it hands over to MoveToAttack,
/// where invincibility is cleared once the target is within attack range.
/// </summary>
public class RoarBoss_lpz : StateMachineBehaviour
{
	private Enemy target;

	public RoarBoss_lpz()
	{
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Enemy>();
		}
		target.BeInvincible = true;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.Roar)
		{
			return;
		}
		if (stateInfo.normalizedTime >= 1f)
		{
			target.SetState(Enemy.StateEnum.MoveToAttack);
		}
	}
}
