/*
 * Entrance sequence. The body starts at local z comePosZ with camera movement, HP display, shadow
 * and control disabled. It moves forward at run speed each frame until local z reaches 0. Then it
 * is snapped to zero, everything is restored, and it is handed to ShowDialogue.
 */
using UnityEngine;

/// <summary>
/// 本体出现
/// </summary>
public class ShowTankComePlayer : StateMachineBehaviour {
    /// <summary>
    /// Start local z of the body; any value at or above 0 ends the entrance on the first update.
    /// </summary>
    public float comePosZ = 0;
    //初始化 
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        
        Data.self.CurPlayer.isShowTank = true;
        Data.self.CurPlayer.IsDisControl = true;
        Tool.SetLocalPositionZ(Data.self.CurPlayer.MyTFBody,comePosZ);
        
        Data.self.isNonShowHpTF = true;
        Data.self.CurPlayer.shadowTF.gameObject.SetActive(false);

        CameraMgr.self.isCanMove = false;
        if (Data.self.CurPlayer.sheep && Data.self.CurPlayer.sheepObj != null)
            Data.self.CurPlayer.sheep.SetStateType(Sheep.StateType.Show);
    }
    //主循环
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.ShowTankCome) return;
        if (Data.self.CurPlayer.MyTFBody.localPosition.z  >= 0) {
            Data.self.CurPlayer.SetState(Player.StateEnum.ShowDialogue);
            CameraMgr.self.isCanMove = true;
            Data.self.CurPlayer.MyTFBody.localPosition = Vector3.zero;
            Data.self.isNonShowHpTF = false;
            Data.self.CurPlayer.shadowTF.gameObject.SetActive(true);

            Data.self.CurPlayer.isShowTank = false;
            // Control is returned here only for a direct start; otherwise ShowDialoguePlayer
            // returns it when the dialogue ends.
            if (Data.self.isDirectStart) Data.self.CurPlayer.IsDisControl = false;
        }
        else
        {
            Data.self.CurPlayer.MyTFBody.Translate(Vector3.forward *  Data.self.CurPlayer.RunSpeed * Tool.deltaTime);
        }
    }
}
