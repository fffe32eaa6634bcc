using UnityEngine;

/// <summary>
/// Keeps the boss invincible while it roars. Once the clip has played through, it moves on to
/// MoveToAttack, which clears invincibility when the boss reaches attack range.
/// </summary>
public class RoarBossPig : StateMachineBehaviour
{
	private Enemy target;

	public RoarBossPig()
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
