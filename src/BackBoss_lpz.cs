/*
 * Moves the boss backward at backSpeed for as long as it takes to cover the z gap to stayPos, then
 * returns it to Idle.
 */
using UnityEngine;

public class BackBoss_lpz : StateMachineBehaviour
{
	private BOSS_lpz target;

	private float endTm;

	public float backSpeed = 15f;

	public BackBoss_lpz()
	{
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<BOSS_lpz>();
		}
		// The duration is fixed on entry, e.g. a gap of 30 at speed 15 gives 2 seconds; the move
		// ends on time, not on reaching the position.
		float single = Mathf.Abs(target.stayPos.z - target.myTF.position.z);
		endTm = single / backSpeed + Tool.time;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.Back)
		{
			return;
		}
		if (Tool.time >= endTm)
		{
			target.SetState(Enemy.StateEnum.Idle);
		}
		else
		{
			// Translate works in local space here, so the direction follows the boss's facing.
			target.myTF.Translate(Vector3.back * backSpeed * Tool.deltaTime);
		}
	}
}
