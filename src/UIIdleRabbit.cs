/*
 * Clears the specialIdle trigger whenever the animator enters this behaviour's state.
 */
using UnityEngine;

public class UIIdleRabbit : StateMachineBehaviour
{
    //进入状态时重置触发器
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.ResetTrigger("specialIdle");
    }
}
