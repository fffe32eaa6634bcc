/*
 * Lands the boss from the air. It waits waitTm, then flies in a straight line toward downTargetPos
 * at downSpeed, and on arrival turns on attack3 and passes to LandUp.
 */
using UnityEngine;

public class DownBoss_lpz : StateMachineBehaviour
{
	private BOSS_lpz target;

	public float waitTm;

	private float endWaitTm;

	public float downSpeed;

	private float endDownTm;

	private Vector3 dir;

	private bool isDown;

	public DownBoss_lpz()
	{
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<BOSS_lpz>();
		}
		endWaitTm = waitTm + Tool.time;
		// The direction is taken once on entry; later changes to downTargetPos or to the boss
		// position are not followed.
		dir = target.downTargetPos - target.myTF.position;
		isDown = false;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.Down)
		{
			return;
		}
		if (!isDown && Tool.time >= endWaitTm)
		{
			isDown = true;
			// Flight time is set when the wait ends, e.g. a distance of 20 at downSpeed 10 lands 2
			// seconds later.
			endDownTm = Tool.time + dir.magnitude / downSpeed;
		}
		if (isDown)
		{
			if (Tool.time >= endDownTm)
			{
				target.attack3.SetActive(true);
				target.SetState(Enemy.StateEnum.LandUp);
				return;
			}
			// Uses world space because dir was measured as a world vector.
			target.myTF.Translate(dir.normalized * downSpeed * Tool.deltaTime, Space.World);
		}
	}
}
