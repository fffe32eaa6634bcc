/*
 * Plays a rabbit's special attack and shows its effect part-way through. The SpecialAttackTF
 * object is hidden on entry and turned on once normalizedTime reaches SpecialAttackAnima, e.g. 0.4
 * means 40% into the clip. It is hidden again on exit, and at normalizedTime 1 the rabbit returns
 * to Move.
 */
using UnityEngine;
public class SpecialAttackRabbit : StateMachineBehaviour {
    private RabbitBase rb;
    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        rb = animator.GetComponentInParent<RabbitBase>();
        rb.specialAttack.SpecialAttackTF.gameObject.SetActive(false);
    }

    override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if(rb.curStateType != RabbitBase.StateEnum.SpecialAttack){
            return;
        }
        if(stateInfo.normalizedTime >= rb.specialAttack.SpecialAttackAnima){
            rb.specialAttack.SpecialAttackTF.gameObject.SetActive(true);
        }
        if(stateInfo.normalizedTime >= 1){
            rb.SetState(RabbitBase.StateEnum.Move);
        }
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        rb.specialAttack.SpecialAttackTF.gameObject.SetActive(false);
    }
}
