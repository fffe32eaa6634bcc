/*
 * Moves a rabbit from WinPre to Win once the WinPre clip has played through, when normalizedTime
 * reaches 1. Updates are ignored once the state has changed.
 */
using UnityEngine;
using DG.Tweening;
public class WinPreRabbit : StateMachineBehaviour {
    private RabbitBase rb;
    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        rb = animator.GetComponentInParent<RabbitBase>();
    }

    override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if(rb.curStateType != RabbitBase.StateEnum.WinPre){ 
            return;
        }
        if(stateInfo.normalizedTime >= 1){
            rb.SetState(RabbitBase.StateEnum.Win);
        }
    }
}
