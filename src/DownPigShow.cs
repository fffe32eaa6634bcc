/*
 * Chains a fallen pig into the next step: once the Down clip ends, the pig moves to
 * LandProvocation. PigShow still allows that move after SetDead.
 */
using UnityEngine;

public class DownPigShow : StateMachineBehaviour
{
    private PigShow target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<PigShow>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // If the parent lookup failed, it is retried and the frame is skipped.
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curShowEnum != PigShow.ShowEnum.Down)
        {
            return;
        }
        // Down, then LandProvocation, then LandEscape is the pig's death sequence.
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(PigShow.ShowEnum.LandProvocation);
        }
    }
}
