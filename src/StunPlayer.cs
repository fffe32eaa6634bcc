/*
 * Stun. On entry it copies debuffTm into curStunTime, locks control and shows the stun effect. It
 * returns to Move as soon as IsDisControl is set false elsewhere.
 */
using UnityEngine;

public class StunPlayer : StateMachineBehaviour
{
	//初始化 
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		Data.self.CurPlayer.curStunTime = Data.self.CurPlayer.debuffTm;
		Data.self.CurPlayer.IsDisControl = true;
        Data.self.CurPlayer.stunEffectTF.gameObject.SetActive(true);
    }
    //主循环
    public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.Stun) return;

        if (!Data.self.CurPlayer.IsDisControl) Data.self.CurPlayer.SetState(Player.StateEnum.Move);    
    }
}
