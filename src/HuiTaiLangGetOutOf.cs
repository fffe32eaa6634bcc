/*
 * When the "GetOutOf" clip on bossHTL's animator finishes, it switches bossHTL to "Idle2" and
 * starts bossHongTL's entrance through SetEnter. This is the next step after the death state's
 * get-out cue. The search for the stage-two boss starts at the animator's parent.
 */
using UnityEngine;

public class HuiTaiLangGetOutOf : StateMachineBehaviour
{

    private BossRobot_Stage2 target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponentInParent<BossRobot_Stage2>();
        }

    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (!stateInfo.IsName("GetOutOf"))
        {
            return;
        }

        // No flag guards this block, so both calls are made on every frame from normalized time 1
        // onward.
        if (stateInfo.normalizedTime >= 1)
        {
            target.bossHTL.SetPlay("Idle2");
            target.bossHongTL.SetEnter();
        }

    }
}
