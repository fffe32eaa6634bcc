/*
 * In the "Enter" state of the bossHongTL animator, it calls SetMove(false) on bossHongTL once the
 * clip has played through. This pairs with the attack state, which sets it back to true. The
 * stage-two boss is found among the animator's parents on entry.
 */
using UnityEngine;

public class HongTaiLangEnter : StateMachineBehaviour
{

    private BossRobot_Stage2 target;
    private bool huiTaiLangAway = false;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.GetComponentInParent<BossRobot_Stage2>();
        }
        huiTaiLangAway = false;     
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!stateInfo.IsName("Enter"))
        {
            return;
        }

        // There is no one-shot flag here, so the call repeats on every frame after normalized time
        // reaches 1.
        if (stateInfo.normalizedTime >= 1)
        {            
            target.bossHongTL.SetMove(false);
        }

    }
}
