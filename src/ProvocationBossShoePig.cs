/*
 * Ends the pig boss's provocation. Once the clip has played through, it forces attack index 0,
 * goes straight to Attack, gives control back to the player and lets the boss take damage.
 */
using UnityEngine;

public class ProvocationBossShoePig : StateMachineBehaviour
{
	private Enemy target;

	public ProvocationBossShoePig()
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
		}
		else if (target.curStateType == Enemy.StateEnum.Provocation && stateInfo.normalizedTime >= 1f)
		{
			target.curAttackI = 0;
			target.SetState(Enemy.StateEnum.Attack);
			Data.self.CurPlayer.IsDisControl = false;
			target.BeInvincible = false;
		}
	}
}
