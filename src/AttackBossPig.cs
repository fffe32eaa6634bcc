/*
 * Runs the BOSSPig attack state. On entry it turns on the skill object for the boss's current
 * attack index. While the boss is in Attack, it drives animator speed from the skill's
 * SkillAnimSpeed curve (only while speed is above 0), and on attack index 2 it plays houAC and
 * shows houEffect once. When the skill object switches itself off, speed goes back to 1 and the
 * boss returns to Idle. Exit turns off any skill object still active.
 */
using UnityEngine;

public class AttackBossPig : StateMachineBehaviour
{
    private BOSSPig target;
    private NormalSkill attack;
    private bool isPlayHou;    

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BOSSPig>();
        }
        attack = target.attacks[target.curAttackI];
        attack.gameObject.SetActive(true);

        isPlayHou = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // If entry ran before the parent was found, entry is re-run here and this frame is
        // skipped.
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Attack)
        {
            return;
        }

        // A speed of 0 is never overwritten, so the curve is not applied while the animator is
        // stopped.
        if (animator.speed > 0)
        {
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }        

        if (target.curAttackI == 2 && stateInfo.normalizedTime >= target.playHouACTime && !isPlayHou)
        {
            isPlayHou = true;
            SoundEffectMgr.self.SetPlayEffectAC(target.houAC);
            target.houEffect.SetActive(true);
        }

        // The skill object turning itself off marks the end of the attack. Speed is reset before
        // the state changes so the next state does not inherit the curve's speed.
        if (!attack.gameObject.activeSelf)
        {
            animator.speed = 1;
            target.SetState(Enemy.StateEnum.Idle);
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (attack != null && attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
    }
}
