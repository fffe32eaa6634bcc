/*
 * Moves the player backwards while the fly-away clip plays, with control locked, and returns it to
 * Move at the clip's end.
 */
using UnityEngine;

/// <summary>
/// 飞离
/// </summary>
public class FlyAwayPlayer : StateMachineBehaviour {
    private float awaySpeed;
    public float flyAwaySpeed = 20;
    //初始化 
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Data.self.CurPlayer.IsDisControl = true;
        awaySpeed = flyAwaySpeed;        
    }
    //主循环
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.FlyAway) return;
        // Once the camera's door start z is at or beyond the player's z minus myTFWidth, speed
        // drops to zero for the rest of this state.
        if (CameraMgr.self.CurDoorSPos.z >= Data.self.CurPlayer.myTF.position.z - Data.self.CurPlayer.myTFWidth) awaySpeed = 0f;
        Data.self.CurPlayer.myTF.Translate(Vector3.back * awaySpeed * Tool.deltaTime);

        if (stateInfo.normalizedTime >= 1) {
            Data.self.CurPlayer.IsDisControl = false;
            Data.self.CurPlayer.SetState(Player.StateEnum.Move);
        }

    }
}
