/*
 * Plays the special idle animation and returns the rabbit to Move when the clip finishes or as
 * soon as the player starts moving, whichever comes first. Updates do nothing once the state is no
 * longer IdleSpecial.
 */
using UnityEngine;
using DG.Tweening;
public class SpecialIdleRabbit : StateMachineBehaviour {
    private RabbitBase rb;
    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        rb = animator.GetComponentInParent<RabbitBase>();
    }

    override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if(rb.curStateType != RabbitBase.StateEnum.IdleSpecial){ //状态修复
            return;
        }
        if(Data.self.CurPlayer != null && Data.self.CurPlayer.isMove){
            rb.SetState(RabbitBase.StateEnum.Move);
            return;
        }
        if(stateInfo.normalizedTime >= 1){
            rb.SetState(RabbitBase.StateEnum.Move);
        }
    }
}
