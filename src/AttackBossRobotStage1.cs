/*
 * Drives one attack state of the stage-one robot boss. On entry it switches on the NormalSkill
 * picked by the boss's curAttackI. Each frame it reshapes the animator's speed from that skill's
 * curve and decides when the attack is over. On exit it hides the skill and plays "Happy" on
 * huiTaiLangAnimator. The boss is found on the animator's parent and kept for later entries.
 */
using UnityEngine;

public class AttackBossRobotStage1 : StateMachineBehaviour
{
    private BossRobot_Stage1 target;
    private NormalSkill attack;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossRobot_Stage1>();
        }
        attack = target.attacks[target.curAttackI];
        attack.gameObject.SetActive(true);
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

        // Only the state named after the current attack index, such as "Attack2" for index 2, is
        // driven here.
        if (!stateInfo.IsName("Attack" + target.curAttackI))
        {
            return;
        }

        // Speed is only reshaped while it is above zero, so a paused animator at speed 0 stays
        // paused; the curve is sampled by normalized time, which is 0.5 halfway through the first
        // play.
        if (animator.speed>0)
        {
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }

        // Attack 0 ends after attackConfigs[0].repeatTimes plays, since normalized time counts
        // whole loops: with 3 it ends at 3.0. The other attacks end once the skill object is
        // inactive and at least one full play has passed.
        if ((target.curAttackI == 0 && stateInfo.normalizedTime >= target.attackConfigs[0].repeatTimes) || (!attack.gameObject.activeSelf && stateInfo.normalizedTime >= 1))
        {
            animator.speed = 1;
            // Only the last attack in the array leads to Provocation; every earlier one goes back
            // to Idle.
            if(target.curAttackI== target.attacks.Length - 1)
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
        // AttackI is reset to -1 only when the state being left is not the current attack's state.
        if (!stateInfo.IsName("Attack" + target.curAttackI))
        {
            animator.SetInteger("AttackI", -1);
        }
        if (attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
        target.huiTaiLangAnimator.Play("Happy");
    }
}
