/*
 * Dismount animation. On entry it locks control and stops the looping sound. Once the clip reaches
 * its end, control is restored and the player returns to Move.
 */
using UnityEngine;
using DG.Tweening;

public class BoardEndPlayer : StateMachineBehaviour {
    //初始化 
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Data.self.CurPlayer.IsDisControl = true;              //驴车不可受控制
        SoundEffectMgr.self.SetLoopAudioStop();
    }
    //主循环
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        if (Data.self.CurPlayer.curStateType != Player.StateEnum.BoardEnd) return;

        if (stateInfo.normalizedTime >= 1) {
            Data.self.CurPlayer.IsDisControl = false;
            Data.self.CurPlayer.SetState(Player.StateEnum.Move);
        }
    }
}
