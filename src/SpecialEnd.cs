/*
 * Returns a pig to Idle when its special end clip completes. Pig id 0 also decides what the boss
 * does next: after attack 1 it readies attack 2, and after attack 2 it restarts the gun attack.
 */
using UnityEngine;

public class SpecialEnd : StateMachineBehaviour
{
    private PigShow target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<PigShow>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Retries the parent lookup and skips this frame.
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curShowEnum != PigShow.ShowEnum.SpecialEnd)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(PigShow.ShowEnum.Idle);
            // Only pig 0 advances the boss, so the step is not repeated for every pig.
            if (target.id == 0)
            {
                if (target.bossShoePig.threePigMgr.attackI == 1)
                {
                    target.bossShoePig.threePigMgr.SetSpecialAttack2Ready();
                }
                else if (target.bossShoePig.threePigMgr.attackI == 2)
                {
                    // Setting curAttackI to 0 makes AttackBossShoePig run the gun attack.
                    target.bossShoePig.curAttackI = 0;
                    target.bossShoePig.SetState(Enemy.StateEnum.Attack);
                }
            }
        }
    }
}
