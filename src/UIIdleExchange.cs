/*
 * An Animator state behaviour that waits a time read from the parent's UiDriver, then sets the
 * UIEyeMoveIdle bool to the opposite of isEyeMove near the end of a loop.
 */
using UnityEngine;

//动画状态机行为脚本
//挂在地板上，控制UI眼睛交替移动
//idle1
public class UIIdleExchange : StateMachineBehaviour {

    //一个动画循环有两种效果，分别对应两种动画状态机条件
    public bool isEyeMove;

    private UiDriver target;
    private float endTime;
    //启动动画状态，获取相关的动画状态机开关控制表现
    //记录启动时间，若事件已到，以idle动画状态特定规则发送变换信号
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        // The UiDriver is looked up once, on the Animator's parent. Until it is found,
        // OnStateUpdate keeps retrying through OnStateEnter.
        if (target == null)
            target = animator.transform.parent.GetComponent<UiDriver>();
        if (target != null){
            if (isEyeMove) {
                endTime = Tool.time + target.eyeMoveIdle1Time;
            }else {
                endTime = Tool.time + target.eyeStopIdleTime;
            }
        }
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        if (target == null){
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // normalizedTime % 1 is the position within the current loop, so the bool changes only in
        // the last tenth of a cycle, e.g. at 3.92.
        if (target != null && Tool.time >= endTime && (stateInfo.normalizedTime % 1) >= 0.9f) {
                animator.SetBool("UIEyeMoveIdle", !isEyeMove);
        }

    }
}
