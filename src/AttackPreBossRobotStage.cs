/*
 * Holds a wind-up state named "AttackPre<n>" until delayTime of its normalized time has passed,
 * then sets AttackStepI to 1. The Enemy is found among the animator's parents on entry.
 */
using UnityEngine;

public class AttackPreBossRobotStage : StateMachineBehaviour
{
    /// <summary>
    /// This is a fraction of the clip's length: 0.5 moves on halfway through, and 1 after one full
    /// play.
    /// </summary>
    public float delayTime;

    private Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(target==null)
            target = animator.GetComponentInParent<Enemy>();

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(stateInfo.IsName("AttackPre"+target.curAttackI) && stateInfo.normalizedTime >= delayTime)
        {
            animator.SetInteger("AttackStepI", 1);
        }

    }

   
}
