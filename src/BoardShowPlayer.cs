/*
 * Boarding show animation. It keeps control locked until the clip ends, then returns the player to
 * Move and, if a start point exists, starts it moving.
 */
using UnityEngine;

public class BoardShowPlayer : StateMachineBehaviour {
    //初始化 
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Data.self.CurPlayer.IsDisControl = true;              
    }
    //主循环
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.BoardShow) return;
        if (stateInfo.normalizedTime >= 1) {
            Data.self.CurPlayer.IsDisControl = false;
            Data.self.CurPlayer.SetState(Player.StateEnum.Move);

            if (Data.self.curStartPoint) {
                // Time for the player to reach the start point's end transform at run speed; e.g.
                // 30 units ahead at speed 10 gives 3.
                float times = (Data.self.curStartPoint.endTra.position.z - Data.self.CurPlayer.myTF.position.z) / Data.self.CurPlayer.RunSpeed;
                Data.self.curStartPoint.StartMove(times);
            }
        }
    }
}
