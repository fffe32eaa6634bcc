/*
 * Keeps the flying boss in SkyIdle until FlyShootModel reports BeInFlyShootModelOver, then
 * switches it to SkyGas.
 */
using UnityEngine;

public class SkyIdleBossFly : StateMachineBehaviour
{
    private BossFly target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossFly>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The BossFly lookup is retried and the frame is skipped.
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // This only acts while the boss is in SkyIdle, so the switch happens once.
        if (target.curStateType != ObjectBase.StateEnum.SkyIdle)
        {
            return;
        }
        if (FlyShootModel.self.BeInFlyShootModelOver)
        {
            target.SetState(ObjectBase.StateEnum.SkyGas);
        }
    }
}
