/*
 * Special hurt reaction that only returns the player to Move once its clip has played through.
 */
using UnityEngine;

public class SpecialHurtPlayer : StateMachineBehaviour
{
	//主循环
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.SpecialHurt) return;
        if (stateInfo.normalizedTime >= 1) 
            Data.self.CurPlayer.SetState(Player.StateEnum.Move);

    }
}
