/*
 * Jump-off animation for the Driver found on the animator's parent. It locks control on entry and
 * sets that Driver to BoardLoop when the clip ends.
 */
using UnityEngine;

public class JumpOffPlayer : StateMachineBehaviour
{
    private Player target;
    //初始化 
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Driver>();
        }

        Data.self.CurPlayer.IsDisControl = true;              //驴车不可受控制
    }
    //主循环
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        // Reads the Driver's state, not Data.self.CurPlayer's.
        if (target.curStateType != Player.StateEnum.JumpOff) return;
        if (stateInfo.normalizedTime >= 1) {
            target.SetState(Player.StateEnum.BoardLoop);
        }
    }
}
