/*
 * Gives an animator state configurable effects on the enemy. Entry and exit can each set
 * invincibility to a chosen value. A sound can play once at a set point in the clip. Once
 * normalizedTime reaches loopTm while the enemy is in curState, it switches the enemy to toState.
 * Subclasses reuse it through the virtual hooks.
 */
using UnityEngine;
using KV;

// 动画状态改变事件
public class EnemyAnimaChangeEvent : StateMachineBehaviour {

	public Enemy.StateEnum curState;
	public Enemy.StateEnum toState;
	/// <summary>
	/// Clip progress at which the switch fires: 1 means after one full play, 2 after two loops.
	/// </summary>
	public float loopTm = 1f;
	[CNName("动画开始设置是否无敌", false)]
	public bool beStartSetInvincible;
	[VisibilityWithBool("beStartSetInvincible", true)]
	public bool beStartInvincible;
	[CNName("动画结束设置是否无敌", false)]
	public bool beEndSetInvincible;
	[VisibilityWithBool("beEndSetInvincible", true)]
	public bool beEndInvincible;

	public AudioClip curStateAC;
	[Range(0,1)]
	public float playCurStateACTime;
	/// <summary>
	/// Makes curStateAC play only once per entry; OnStateEnter and SetStateEnter clear it.
	/// </summary>
	protected bool isPlayCurStateAC;

	Enemy target;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target == null) {
			target = animator.transform.parent.GetComponent<Enemy> ();
		}

		isPlayCurStateAC = false;

		SetStateInvincible (true);
	}

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		if (target.curStateType != curState) {
			return;
		}

		if (stateInfo.normalizedTime >= loopTm) {
			target.SetState (toState);
		}

		UpdateCheckAC (stateInfo);
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		SetStateInvincible (false);
	}

	public virtual void SetStateEnter()
	{
		isPlayCurStateAC = false;
	}

	/// <summary>
	/// Each end changes BeInvincible only when its set flag is on. With both flags off,
	/// invincibility is left as it was.
	/// </summary>
	public virtual void SetStateInvincible(bool enter){
		if (enter) {
			if (beStartSetInvincible) {
				target.BeInvincible = beStartInvincible;
			}
		} else {
			if (beEndSetInvincible) {
				target.BeInvincible = beEndInvincible;
			}
		}
	}

	public virtual void UpdateCheckAC(AnimatorStateInfo stateInfo){
		if (curStateAC && stateInfo.normalizedTime >= playCurStateACTime && !isPlayCurStateAC) {
			isPlayCurStateAC = true;
			SoundEffectMgr.self.SetPlayEffectAC (curStateAC);
		}
	}
}
