/*
 * Returns a pig to Idle when its special start clip completes. Pig id 2 then starts the boss's
 * special attack loop that matches threePigMgr.attackI, after resetting that loop's round counter.
 */
using UnityEngine;

public class SpecialStart : StateMachineBehaviour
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
        // The parent lookup is retried and the frame is skipped.
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curShowEnum != PigShow.ShowEnum.SpecialStart)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(PigShow.ShowEnum.Idle);
            // Only pig 2 starts the loop, so it starts once.
            if (target.id == 2)
            {
                if (target.bossShoePig.threePigMgr.attackI == 1)
                {
                    // The counter is reset before the first round, so SetOverSpecialAttack1 counts
                    // this loop from zero.
                    target.bossShoePig.mSpecialAttack1Time = 0;
                    target.bossShoePig.SetSpecialAttack1();
                }
                else if (target.bossShoePig.threePigMgr.attackI == 2)
                {
                    target.bossShoePig.mSpecialAttack2Time = 0;
                    target.bossShoePig.SetSpecialAttack2();
                }
            }
        }
    }
}
