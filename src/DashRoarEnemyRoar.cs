/*
 * Plays a dash-and-roar enemy's roar on top of the base animation-event behaviour, whose entry and
 * exit still apply invincibility. At 40% of the clip, it plays a sound and shakes the camera once.
 * After the clip ends, it clears invincibility and returns the enemy to Idle. This update replaces
 * the base one, so the base toState switch and clip sound do not run.
 */
using UnityEngine;

public class DashRoarEnemyRoar : EnemyAnimaChangeEvent {

	EnemyDashRoar _target;
	bool isShaked;
	public AudioClip roraAudio;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (_target == null) {
			_target = animator.transform.parent.GetComponent<EnemyDashRoar> ();
		}

		isShaked = false;
		// The base entry also finds the base's own target, which SetStateInvincible uses on exit.
		base.OnStateEnter(animator, stateInfo, layerIndex);
	}

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (_target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		if (_target.curStateType != Enemy.StateEnum.Roar) {
			return;
		}

		if(!isShaked)
		{
			if(stateInfo.normalizedTime >= 0.4f)
			{
				isShaked = true;
				SoundEffectMgr.self.SetPlayEffectAC (roraAudio);
				CameraMgr.self.shakeScreen (ShakeType.shakeType1);
			}
		}
		else
		{
			if (stateInfo.normalizedTime >=1) {
				_target.BeInvincible = false;
				_target.SetState (Enemy.StateEnum.Idle);
			}
		}
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		SetStateInvincible (false);
	}
}
