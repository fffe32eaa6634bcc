/*
 * Walks the boss toward its move target with a looping walk sound until the z distance is within
 * range for the chosen attack. It then stops the loop, makes the boss vulnerable again and starts
 * the attack.
 */
using UnityEngine;

public class MoveToAttackBoss_lpz : StateMachineBehaviour
{
	private BOSS_lpz target;

	/// <summary>
	/// Indexed by curAttackI, so it needs an entry for every attack index that can reach this
	/// state.
	/// </summary>
	public float[] attackRs;

	public AudioClip walkAC;

	public float moveSpeed = 20f;

	public MoveToAttackBoss_lpz()
	{
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<BOSS_lpz>();
		}
		SoundEffectMgr.self.SetPlayloopAC(walkAC);
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.MoveToAttack)
		{
			return;
		}
		Vector3 position = target.myTF.position;
		// Only z is compared, e.g. a range of 5 lets the attack start anywhere within 5 units
		// along z, whatever the x offset.
		if (Mathf.Abs(position.z - target.moveTargetObj.myTF.position.z) <= attackRs[target.curAttackI])
		{
			SoundEffectMgr.self.SetPlayloopAC(false);
			target.BeInvincible = false;
			target.SetAnimParam(Enemy.StateEnum.Attack);
			return;
		}
		target.myTF.Translate(Vector3.forward * moveSpeed * Tool.deltaTime);
	}
}
