/*
 * Makes the boss invincible and plays laughAC on entry, then moves to Up once the clip has played
 * through. Invincibility is left on when the state is left.
 */
using UnityEngine;

public class LaughBoss_lpz : StateMachineBehaviour
{
	private Enemy target;

	public AudioClip laughAC;

	public LaughBoss_lpz()
	{
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Enemy>();
		}
		target.BeInvincible = true;
		SoundEffectMgr.self.SetPlaySpeakAC(laughAC);
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.Laugh)
		{
			return;
		}
		if (stateInfo.normalizedTime >= 1f)
		{
			target.SetState(Enemy.StateEnum.Up);
		}
	}
}
