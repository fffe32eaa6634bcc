/*
 * Animator state behaviour for the Hurt state. It resets the optional hurtEvent on entry and
 * drives it with the animator state each frame. When the clip ends, it sends the Enemy to GoToDead
 * if curHp is zero or below, and otherwise back to Idle.
 */
using UnityEngine;

public class EnemyHurtNormal : StateMachineBehaviour
{
    private Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        // hurtEvent is optional; Unity's bool conversion skips it when it is unassigned or
        // destroyed.
        if (target.hurtEvent)
        {
            target.hurtEvent.SetInit();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Hurt)
        {
            return;
        }
        if (target.hurtEvent)
        {
            target.hurtEvent.UpdateAnima(stateInfo);
        }
        if (stateInfo.normalizedTime >= 1)
        { 
            if(target.curHp <= 0)
            {
                target.GoToDead();
            }
            else
            {
                target.SetState(Enemy.StateEnum.Idle);
            }
        }
    }
}
