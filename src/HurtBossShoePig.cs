/*
 * Handles the boss's hurt animation. On entry it tells threePigMgr to play the hurt reaction. When
 * the clip ends, it moves on to the next attack and enters Attack.
 */
using UnityEngine;

public class HurtBossShoePig : StateMachineBehaviour
{
    private BossShoePig target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossShoePig>();
        }
        // This runs on every entry into Hurt, not only the first.
        target.threePigMgr.SetHurt();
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
        if (stateInfo.normalizedTime >= 1)
        {
            // curAttackI cycles 0, 1, 2 and back to 0. For example, 2 becomes 3 and then wraps to
            // 0, so the next attack is the gun attack.
            target.curAttackI++;
            if (target.curAttackI > 2)
            {
                target.curAttackI = 0;
            }
            target.SetState(Enemy.StateEnum.Attack);
        }
    }
}
