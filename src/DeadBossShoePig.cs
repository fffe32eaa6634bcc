/*
 * Watches the boss's death animation and calls SetOverDead after the clip has played once. It acts
 * only while the boss's state is Dead.
 */
using UnityEngine;

public class DeadBossShoePig : StateMachineBehaviour
{

    private BossShoePig target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossShoePig>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Looks the boss up again if needed and skips the current frame.
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Dead)
        {
            return;
        }
        // This stays true on later frames, which is why SetOverDead guards itself with the carAni
        // check.
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetOverDead();
        }
    }

}
