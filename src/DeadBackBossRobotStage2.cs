/*
 * Slides the stage-two robot boss backward during the "DeadBack" state. Once the clip has played
 * once, it sets DeadStepIndex to 1 so the animator can move to the next death step.
 */
using UnityEngine;

public class DeadBackBossRobotStage2 : StateMachineBehaviour
{

    private BossRobot_Stage2 target;
    public float backSpeed = 10;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossRobot_Stage2>();
        }

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        // Movement only happens while the boss is dead and this exact state is playing, so other
        // states that share this behaviour are left alone.
        if (target.curStateType != Enemy.StateEnum.Dead || !stateInfo.IsName("DeadBack"))
        {
            return;
        }

        // Once the step index is set, that frame no longer moves the boss.
        if (stateInfo.normalizedTime >= 1)
        {
            animator.SetInteger("DeadStepIndex", 1);
            return;
        }

        
        // The step is scaled by deltaTime, so backSpeed is in units per second.
        animator.transform.Translate(backSpeed * Time.deltaTime * Vector3.back);

    }

}
