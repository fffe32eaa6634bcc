/*
 * Plays the boss's pre-death animation in three stages. Each time a stage finishes, it sets the
 * DeadReadyI animator parameter to move to the next stage. When the third stage ends, it resets
 * that parameter and calls SetDead on the BossFly component found on the animator's parent.
 */
using UnityEngine;

/// <summary>
/// boss状态机，用于飞机封面死前动画
/// </summary>
public class Animator_BossFlyDeadReady : StateMachineBehaviour
{
    BossFly boss;

    /// <summary>
    /// Cleared on each entry into DeadReady3, so SetDead runs once per pass through that state even
    /// though OnStateUpdate keeps firing.
    /// </summary>
    bool BeDead;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        boss = animator.transform.parent.GetComponent<BossFly>();

        if (stateInfo.IsName("DeadReady3"))
            BeDead = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("DeadReady1") && stateInfo.normalizedTime >= 1)
        {
            animator.SetInteger("DeadReadyI", 1);
        }
        else if (stateInfo.IsName("DeadReady2") && stateInfo.normalizedTime >= boss.DeadReadyLoops)
        {
            animator.SetInteger("DeadReadyI", 2);
        }
        else if (stateInfo.IsName("DeadReady3") && stateInfo.normalizedTime >= 1 && !BeDead)
        {
            BeDead = true;
            animator.SetInteger("DeadReadyI", 0);
            boss.SetDead();
        }
    }
}
