/*
 * Boarding animation. On entry it locks control and plays the vehicle's boarding clip. When the
 * clip finishes, Player moves to BoardLoop and the vehicle's loop sound starts.
 */
using UnityEngine;

public class BoardStartPlayer : StateMachineBehaviour {
    /// <summary>
    /// Cached Vehicle from the animator's parent or grandparent; it is looked up only while still
    /// null.
    /// </summary>
    private Vehicle target;
    //初始化 
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        if (target == null) {
            target = animator.transform.parent.GetComponent<Vehicle>();
            if (target == null && animator.transform.parent.parent) target = animator.transform.parent.parent.GetComponent<Vehicle>();
        }

        Data.self.CurPlayer.IsDisControl = true;              //驴车不可受控制
        if (target)
            SoundEffectMgr.self.SetPlayEffectAC(target.boardAC);
    }
    //主循环
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        if (Data.self.CurPlayer.curStateType != Player.StateEnum.Board) return;
        if (stateInfo.normalizedTime >= 1) {
            Data.self.CurPlayer.SetState(Player.StateEnum.BoardLoop);
            // Comparing the clip first avoids restarting a loop that is already playing.
            if (target && SoundEffectMgr.self.loopaudio.clip != target.boardLoopAC) SoundEffectMgr.self.SetPlayloopAC(target.boardLoopAC);
        }
    }
}
