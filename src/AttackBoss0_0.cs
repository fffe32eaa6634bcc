/*
 * Runs a boss attack animation state. On entry it finds the owning Boss0_0 on the animator's
 * parent and turns on the skill object chosen by the boss's current attack index. Each frame it
 * sets the animator speed from that skill's speed curve. When the skill object switches itself
 * off, the boss returns to Idle. The skill object's active flag is the only completion signal
 * shared between this behaviour and the skill.
 */
using UnityEngine;

public class AttackBoss0_0 : StateMachineBehaviour {

    Boss0_0 target;
    NormalSkill attack;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Boss0_0>();
        attack = target.attacks[target.curAttackI];
        attack.gameObject.SetActive(true);
        if (target.curAttackI == 0)
        {
           target.GuangTouQiangAnimator.Play("Happy");
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // If the state began before a target was cached, the entry logic runs here first so
            // that attack is set before it is used.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Attack)
            return;
        // Frames spent in a different Attack state from the boss's currently selected index are
        // ignored.
        if (!stateInfo.IsName("Attack" + target.curAttackI))
            return;
        // A speed of zero or less is left as it is, so the curve only drives speed while the
        // animator is running.
        if (animator.speed > 0)
        {

            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }
        if (!attack.gameObject.activeSelf)//攻击完毕
        {
            // Speed is reset to 1 before returning to Idle, so the next state does not play at the
            // curve's last value.
            animator.speed = 1;
            target.SetState(Enemy.StateEnum.Idle);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Leaving a state other than the selected attack resets the AttackI parameter to -1 and
        // leaves the skill object untouched.
        if (!stateInfo.IsName("Attack" + target.curAttackI))
        {
            animator.SetInteger("AttackI", -1);
            return;
        }
        
        if (attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
    }
}
