/*
 * Animator state behaviour with empty enter and update callbacks, declaring a one-second think
 * constant, a move speed, a direction flag and a timer.
 */
using UnityEngine;

public class MoveToPlayerFollowC : StateMachineBehaviour
{
    const float thinkCD = 1;
    public float moveSpeed;

    bool isToLeft;
    float thinkTm;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
