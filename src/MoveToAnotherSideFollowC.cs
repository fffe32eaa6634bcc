/*
 * Animator state behaviour whose enter and update callbacks are both empty; it declares a move
 * speed and a z distance field.
 */
using UnityEngine;

public class MoveToAnotherSideFollowC : StateMachineBehaviour
{
    public float moveSpeed;
    
    private float disZ;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
