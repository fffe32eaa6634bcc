/*
 * Starts the stage-one robot boss's next attack from Idle once attackCD has run out. It does this
 * only while the boss is alive.
 */
using UnityEngine;

public class IdleBossRobotStage1 : StateMachineBehaviour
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
        // The curHp check keeps a boss that has died while in Idle from starting a new attack.
        if (target.curStateType != Enemy.StateEnum.Idle || target.curHp <= 0)
        {
            return;
        }

        if (target.attackCD <= 0)
        {
            // Attack 0 sets curAttackTimes straight to attackConfigs[0].repeatTimes. Every other
            // attack plays "Teach" on huiTaiLangAnimator and adds one to the count; for example, 2
            // becomes 3.
            if (target.curAttackI != 0)
            {
                target.huiTaiLangAnimator.Play("Teach");
                target.curAttackTimes += 1;
            }
            else
            {
                target.curAttackTimes = target.attackConfigs[0].repeatTimes;
            }

            // Leaving Idle here stops the check above from starting a second attack on the next
            // frame.
            target.SetState(Enemy.StateEnum.Attack);
        }
    }
}
