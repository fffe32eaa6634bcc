/*
 * Finishes a landing. When the clip completes, it puts the boss back on the ground by clearing
 * isInSky, turning gravity on, allowing damage and showing the shadow, then sends it to Back to
 * cover the z gap to stayPos.
 */
using UnityEngine;

public class LandUpBoss_lpz : StateMachineBehaviour
{
	private BOSS_lpz target;

	public LandUpBoss_lpz()
	{
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<BOSS_lpz>();
		}
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.LandUp)
		{
			return;
		}
		if (stateInfo.normalizedTime >= 1f)
		{
			target.isInSky = false;
			target.myRigidbody.useGravity = true;
			target.BeInvincible = false;
			target.shadowTF.gameObject.SetActive(true);
			target.SetState(Enemy.StateEnum.Back);
		}
	}
}
