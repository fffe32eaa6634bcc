/*
 * Plays the boss hit reaction and passes animation progress to the optional hurtEvent. When the
 * clip ends it picks the next state: death if HP is gone, Back if the boss is 1 or more units
 * behind stayPos in z, otherwise Idle.
 */
using UnityEngine;

public class HurtBoss_lpz : StateMachineBehaviour
{
	private BOSS_lpz target;

	public HurtBoss_lpz()
	{
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<BOSS_lpz>();
		}
		// Reset on each entry so that repeated hits replay the event from its start.
		if (target.hurtEvent)
		{
			target.hurtEvent.SetInit();
		}
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.Hurt)
		{
			return;
		}
		if (target.hurtEvent)
		{
			target.hurtEvent.UpdateAnima(stateInfo);
		}
		if (stateInfo.normalizedTime >= 1f)
		{
			if (target.curHp <= 0)
			{
				target.GoToDead();
				return;
			}
			if (target.stayPos.z - target.myTF.position.z >= 1f)
			{
				target.SetState(Enemy.StateEnum.Back);
				return;
			}
			target.SetState(Enemy.StateEnum.Idle);
		}
	}
}
