/*
 * Runs Monster_Shield's Idle state. On entry it sets the animator's ShieldValue blend to 1 while
 * shielded and 0 otherwise. It also sets a resume time stopTm seconds ahead, but only while
 * shielded. Each update attacks when the target is in range and attackCD has run out, or walks
 * again once the resume time passes.
 */
using UnityEngine;
public class  IdleShield : StateMachineBehaviour
{
    private Monster_Shield target;
    public float stopTm;
    private float startTm;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Monster_Shield>();
        }
        animator.SetFloat("ShieldValue", target.beShieldIng ? 1 : 0);
        // Unshielded, startTm is 0, so with no target in range Walk resumes on the first update.
        startTm = target.beShieldIng ? Tool.time + stopTm : 0;
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // With no move target the monster just stays idle.
        if (target.curStateType != Enemy.StateEnum.Idle || target.moveTargetObj == null)
            return;

        if (target.CheckAttackTargetInRect())
        {
            // In range but still on cooldown, it waits here and never falls through to Walk.
            if (target.attackCD <= 0)
            {
                target.SetState(Enemy.StateEnum.Attack);
            }
        }
        else if (Tool.time >= startTm)
        {
            target.SetState(Enemy.StateEnum.Walk);
        }
    }
}
