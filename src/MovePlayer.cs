/*
 * Move state, which most other states return to. It starts an attack when attack input is on,
 * control is free and no skill is running. Otherwise it counts time standing still to trigger a
 * special idle.
 */
using UnityEngine;

public class MovePlayer : StateMachineBehaviour
{
    public float specialIdleCD = 5;
    /// <summary>
    /// Seconds spent at zero move speed; reset on entry, on moving and after each special idle.
    /// </summary>
    private float curSpecialIdleTm = 0;
    //初始化 
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        curSpecialIdleTm = 0;
    }
    //主循环
    public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer == null || Data.self.CurPlayer.curStateType != Player.StateEnum.Move || Data.self.CurPlayer.isChangeBossCar) return;
        else if (Data.self.CurPlayer.isAttack && !Data.self.CurPlayer.IsDisControl && !Data.self.IsPlayerInSkill)
            Data.self.CurPlayer.SetState(Player.StateEnum.Attack);
        else
        {
            //待机动作五秒播放一次
            if (Data.self.CurPlayer.curMoveSpeed == 0)
            {
                curSpecialIdleTm += Tool.deltaTime;
                if (curSpecialIdleTm >= specialIdleCD)
                {
                    Data.self.CurPlayer.SetState(Player.StateEnum.SpecialIdle);
                    curSpecialIdleTm = 0;
                }
            }
            else curSpecialIdleTm = 0;

            // For these player ids the gun is turned back to Vector3.forward every frame in this
            // state.
            if (Data.self.CurPlayer.id == 5 || Data.self.CurPlayer.id == 2)
                Data.self.CurPlayer.SetGunRotation(Vector3.forward);
        }
    }
}
