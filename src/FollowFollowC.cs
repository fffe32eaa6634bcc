/*
 * Animator state behaviour with an empty update; moveSpeed defaults to 5.
 */
using UnityEngine;

public class FollowFollowC : StateMachineBehaviour
{
    float speed;
    public float moveSpeed = 5;

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
