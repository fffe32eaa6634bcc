/*
 * Shows the stage-two boss's laughEffect once per entry, when normalized time reaches
 * showLaughEffectTime. It is shown only if the effect exists and is not already active.
 */
using UnityEngine;

public class LaughBossRobotState2 : StateMachineBehaviour
{

    private bool isShowLaughEffect = false;

    private BossRobot_Stage2 target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossRobot_Stage2>();
        }
       // Resetting on entry lets the effect show again the next time this state is entered.
       isShowLaughEffect = false;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        // Checking activeSelf keeps an effect that is still showing from an earlier laugh from
        // being switched on again.
        if (stateInfo.normalizedTime >= target.showLaughEffectTime && target.laughEffect && !target.laughEffect.activeSelf && !isShowLaughEffect)
        {
            isShowLaughEffect = true;
            target.laughEffect.SetActive(true);
        }
    }
    
}
