/*
 * Once the state named curAni reaches loopTm in normalized time (1 is one full cycle), the
 * animator jumps straight to toAni.
 */
using UnityEngine;

public class AnimatorStateChange : StateMachineBehaviour
{
    public string curAni;
    public string toAni;
    public float loopTm = 1;

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!stateInfo.IsName(curAni))
        {
            return;
        }

        if (stateInfo.normalizedTime >= loopTm)
        {
            animator.Play(toAni);
        }
    }
}
