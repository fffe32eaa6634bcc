/*
 * A state machine behaviour whose OnStateExit override does nothing.
 */
using UnityEngine;

public class PigShoeAni : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
