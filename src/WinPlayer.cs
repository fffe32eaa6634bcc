/*
 * Animator state behaviour that switches the current player back to Move once its win state has
 * played through one full cycle.
 */
using UnityEngine;

public class WinPlayer : StateMachineBehaviour {

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (Data.self.CurPlayer != null && Data.self.CurPlayer.curStateType == Player.StateEnum.Win) {
            if (stateInfo.normalizedTime >= 1) {
                Data.self.CurPlayer.SetAnimParam(Player.StateEnum.Move);
            }
        }
    }
}
