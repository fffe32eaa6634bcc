/*
 * Runs the attack states of the stage-two robot boss in the same way as stage one. It activates
 * the NormalSkill at curAttackI, reshapes animator speed from the skill curve and picks Idle or
 * Provocation when the attack finishes. The bossHTL and bossHongTL helpers are cued: "Teach" at
 * the start of attack 0, "Happy" when an attack ends, and bossHongTL "Happy" on exit. The boss
 * component is looked up on the animator's parent and cached.
 */
using UnityEngine;

public class AttackBossRobotStage2 : StateMachineBehaviour
{

    private BossRobot_Stage2 target;
    private NormalSkill attack;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {       
        if(target==null)
            target = animator.transform.parent.GetComponent<BossRobot_Stage2>();

        attack = target.attacks[target.curAttackI];
        attack.gameObject.SetActive(true);

        // The Idle state plays "Teach" only for non-zero attacks, so attack 0 starts it here on
        // entry.
        if (target.curAttackI == 0) target.bossHTL.SetPlay("Teach");

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Attack)
        {
            return;
        }

        if (!stateInfo.IsName("Attack"+target.curAttackI))
        {
            return;
        }

        // A speed of zero is left alone, so a paused animator is not restarted by the curve.
        if (animator.speed > 0)
        {
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }

        // With repeatTimes 2, attack 0 finishes at normalized time 2.0. Any other attack needs its
        // skill object inactive and one whole play completed.
        if ((target.curAttackI == 0 && stateInfo.normalizedTime >= target.attackConfigs[0].repeatTimes) || (!attack.gameObject.activeSelf && stateInfo.normalizedTime >= 1))
        {
            animator.speed = 1;

            target.bossHTL.SetPlay("Happy");

            // Because the test is >=, an index at or beyond the last slot leads to Provocation,
            // and any lower index returns to Idle.
            if (target.curAttackI >= target.attacks.Length - 1)
            {
                target.SetState(Enemy.StateEnum.Provocation);
            }
            else
            {
                target.SetState(Enemy.StateEnum.Idle);
            }


        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // AttackI goes back to -1 only when the exiting state does not match "Attack" plus the
        // current index.
        if (!stateInfo.IsName("Attack" + target.curAttackI))
        {
            animator.SetInteger("AttackI",-1);
        }
        if (attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
        target.bossHongTL.SetPlay("Happy") ;
    }
}
