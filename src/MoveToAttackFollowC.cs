/*
 * Animator state behaviour that records a deadline five seconds ahead when the state is entered;
 * its update callback does nothing.
 */
using UnityEngine;

public class MoveToAttackFollowC : StateMachineBehaviour
{
    public float toAttackSpeed;

    float distanceToEnemy;
    float endMoveTm;
    float moveTm = 5;


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Example: entering at Tool.time 12 sets endMoveTm to 17.
        endMoveTm = moveTm + Tool.time;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
