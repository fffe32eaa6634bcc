/*
 * Caches the stage-one robot boss on entry. While the boss is in its Enter state, it clears the
 * animator's BeComeShow flag once the clip has played through at least once.
 */
using UnityEngine;

public class ComeShowBossRobotStage1 : StateMachineBehaviour
{
    private BossRobot_Stage1 target;
    

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossRobot_Stage1>();
        }       
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Enter)
        {
            return;
        }
        // The flag is cleared on every frame from normalized time 1 onward, not just once.
        if (stateInfo.normalizedTime >= 1)
        {           
            animator.SetBool("BeComeShow",false);
        }

    }

}
