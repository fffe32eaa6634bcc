/*
 * Shows the sheep's dialogue beside the player's body centre on entry, then waits for
 * Player.isEndDialogue. At that point it starts the game, returns to Move and re-enables control
 * and buttons.
 */
using UnityEngine;

public class ShowDialoguePlayer : StateMachineBehaviour {
    /// <summary>
    /// Offset added to bodyCenterV3 to place the dialogue.
    /// </summary>
    public Vector3 DialogueDis;
    //初始化 
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        ChapterMgr.self.ShowDialogue(RoleType.T_Sheep, Data.self.CurPlayer.bodyCenterV3 + DialogueDis);
    }
    //主循环
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.ShowDialogue) return;
        if (Data.self.CurPlayer.isEndDialogue) {
            Data.self.CurPlayer.SetState(Player.StateEnum.Move);
            ChapterMgr.self.GameStart = true;
            Data.self.CurPlayer.IsDisControl = false;
            Data.self.BeBtnDisable = false;
        }
    }
}
