/*
 * Runs the boss's attack animation state. On entry it switches on the skill object picked by the
 * boss's curAttackI. Each frame while the boss is in Attack, it shapes the animator speed with
 * that skill's curve. Once the skill object is found inactive, it hands control back to the boss
 * according to the attack index.
 */
using UnityEngine;

public class AttackBossShoePig : StateMachineBehaviour
{
    private BossShoePig target;
    private NormalSkill attack;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossShoePig>();
        }
        // Index 0 is the gun attack. Indexes 1 and 2 are the two special attack loops that
        // BossShoePig repeats.
        attack = target.attacks[target.curAttackI];
        attack.gameObject.SetActive(true);

        if (target.curAttackI == 0)
        {
            target.gunAni.SetBool("Attack", true);
        }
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
        // An animator paused at speed 0 stays paused. Otherwise the speed follows the skill's
        // curve, sampled at the clip's normalized time.
        if (animator.speed > 0)
        {
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }
        if (!attack.gameObject.activeSelf)
        {
            // Speed goes back to 1 so that the next state plays at normal rate.
            animator.speed = 1;
            if (target.curAttackI == 0)
            {
                target.gunAni.SetBool("Attack", false);
                target.SetState(Enemy.StateEnum.Idle);
                target.threePigMgr.SetSpecialAttack1Ready();
            }
            else if (target.curAttackI == 1)
            {
                target.SetOverSpecialAttack1();
            }
            else if (target.curAttackI == 2)
            {
                target.SetOverSpecialAttack2();
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // If the state is left while the skill is still on, for example into Hurt, the skill
        // object is switched off here.
        if (attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
    }
}
