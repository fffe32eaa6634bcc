/*
 * Summon animation. It locks control on entry when Player is already in Summon. When the clip
 * ends, it restores control and goes to Move before calling Player.Summon.
 */
using UnityEngine;

public class SummonPlayer : StateMachineBehaviour
{
	//初始化 
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if(Data.self.CurPlayer.curStateType == Player.StateEnum.Summon)
        {
            Data.self.CurPlayer.IsDisControl = true;
        }
    }
    //主循环
    public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.Summon) return;

        if (stateInfo.normalizedTime >= 1)
        {
            Data.self.CurPlayer.IsDisControl = false;
            Data.self.CurPlayer.SetState(Player.StateEnum.Move);
            Data.self.CurPlayer.Summon();
        }
    }
}
