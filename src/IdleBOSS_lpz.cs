/*
 * Waits in Idle until attackCD reaches zero, then asks the enemy for its next attack index. Index
 * 0 starts the attack through an animator parameter, 1 goes to Roar, and any other value goes to
 * Laugh.
 */
using UnityEngine;

public class IdleBOSS_lpz : StateMachineBehaviour
{
	private Enemy target;

	public IdleBOSS_lpz()
	{
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Enemy>();
		}
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.Idle)
		{
			return;
		}
		if (target.attackCD <= 0f)
		{
			target.GetAttackI();
			if (target.curAttackI == 0)
			{
				// Uses SetAnimParam rather than SetState, unlike the other two branches.
				target.SetAnimParam(Enemy.StateEnum.Attack);
				return;
			}
			if (target.curAttackI == 1)
			{
				target.SetState(Enemy.StateEnum.Roar);
				return;
			}
			target.SetState(Enemy.StateEnum.Laugh);
		}
	}
}
