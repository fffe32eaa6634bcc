/*
 * Plays the flying boss's transform clip. On entry it plays transformAC and calls
 * HideArmAndLeg(false). Once the clip has played through while the boss is still in Transform, it
 * switches the boss to Provocation.
 */
using UnityEngine;

public class TransformBossFly : StateMachineBehaviour
{
    private BossFly target;
    public AudioClip transformAC;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossFly>();
        }
        SoundEffectMgr.self.SetPlayEffectAC(transformAC);
        // The sound and the limb call repeat on each entry into this state.
        target.HideArmAndLeg(false);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The BossFly lookup is retried, which replays the entry sound, and the frame is skipped.
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != ObjectBase.StateEnum.Transform)
        {
            return;
        }
        // One full play of the clip ends the transform.
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(ObjectBase.StateEnum.Provocation);
        }
    }
}
