/*
 * Special idle. On entry it sets the sheep to its special idle unless PanelPushBuyCar.bePushXJJJ
 * is set. It goes back to Move when the clip completes or the player moves, and switches to Attack
 * on attack input while control is free.
 */
using UnityEngine;

public class SpecialIdlePlayer : StateMachineBehaviour
{
	//初始化 
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.sheep && Data.self.CurPlayer.sheepObj != null && !PanelPushBuyCar.bePushXJJJ)
            Data.self.CurPlayer.sheep.SetStateType(Sheep.StateType.SpecialIdle);
    }
	//主循环
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.SpecialIdle || Data.self.CurPlayer.isChangeBossCar) return;
        if (stateInfo.normalizedTime >= 1 || Data.self.CurPlayer.isMove) 
            Data.self.CurPlayer.SetState(Player.StateEnum.Move);
        if (Data.self.CurPlayer.isAttack && !Data.self.CurPlayer.IsDisControl)
            Data.self.CurPlayer.SetState(Player.StateEnum.Attack);

    }
}
