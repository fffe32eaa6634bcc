/*
 * Starts the stage-two robot boss's next attack from Idle, mirroring stage one. It also clears
 * BeInvincible every time the Idle state is entered, so the boss can take hits between attacks.
 */
using UnityEngine;

public class IdleBossRobotStage2 : StateMachineBehaviour
{

    private BossRobot_Stage2 target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossRobot_Stage2>();
        }
        target.BeInvincible = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // A boss with curHp at zero or below never starts an attack, even if it is still marked
        // Idle.
        if (target.curStateType != Enemy.StateEnum.Idle || target.curHp <= 0)
        {
            return;
        }

        if (target.attackCD <= 0)
        {

            // Attack 0 gets its "Teach" cue in the attack state instead. Here it only sets
            // curAttackTimes to the configured repeat count, while any other attack adds one.
            if (target.curAttackI != 0)
            {
                target.bossHTL.SetPlay("Teach");
                target.curAttackTimes += 1;
            }
            else
            {
                target.curAttackTimes = target.attackConfigs[0].repeatTimes;
            }
          
            target.SetState(Enemy.StateEnum.Attack);          
        }
    }
}
