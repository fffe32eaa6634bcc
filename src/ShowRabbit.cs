/*
 * Plays a rabbit's entry animation with the showNeedHide objects hidden. Once the clip has played
 * through (normalizedTime reaches 1) while the rabbit is still in Show, it sets Move and shows
 * those objects again.
 */
using UnityEngine;
using DG.Tweening;
public class ShowRabbit : StateMachineBehaviour {
    private RabbitBase rb;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        rb = animator.GetComponentInParent<RabbitBase>();
        for(int i=0;i<rb.showNeedHide.Length;i++){
            rb.showNeedHide[i].SetActive(false); //隐藏兔子指定对象 出来一会儿再显示 不然会出现进入地图时瞬间拉大的效果
        }
    }

    override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if(rb.curStateType != RabbitBase.StateEnum.Show){
            return;
        }
        if(stateInfo.normalizedTime >= 1){
            rb.SetState(RabbitBase.StateEnum.Move);
            for(int i=0;i<rb.showNeedHide.Length;i++){
                rb.showNeedHide[i].SetActive(true); //隐藏兔子指定对象      移动状态开启显示
            }
        }
    }
}
