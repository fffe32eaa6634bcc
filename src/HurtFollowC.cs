/*
 * Animator state behaviour whose per-frame update callback does nothing.
 */
using UnityEngine;

public class HurtFollowC : StateMachineBehaviour
{
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
