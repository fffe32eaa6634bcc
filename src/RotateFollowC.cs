/*
 * Animator state behaviour with empty enter and update callbacks; it declares a 0.7 s time
 * constant, a rotation speed, an end time and a target rotation.
 */
using UnityEngine;

public class RotateFollowC : StateMachineBehaviour
{
    const float rotateTm = 0.7f;
    public float rotateSpeed;

    float endRotateTm;
    Quaternion targetQua;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
