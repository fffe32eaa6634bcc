/*
 * Special attack. On entry it clears curAngry and resets animator speed to 1. The attack object
 * appears once the clip passes the specialAttack fraction, and it is hidden again as the player
 * returns to Move at the clip's end.
 */
using UnityEngine;

public class SpecialAttackPlayer : StateMachineBehaviour
{
	//初始化 
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        Data.self.CurPlayer.curAngry = 0;
        Data.self.CurPlayer.myAnimator.speed = 1;

    }
	//主循环
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.SpecialAttack) return;

        // SpecialAttackAnima is compared as a normalized time; e.g. 0.4 shows the attack 40% into
        // the clip.
        if (stateInfo.normalizedTime >= Data.self.CurPlayer.specialAttack.SpecialAttackAnima)
        {
            if(Data.self.CurPlayer.specialAttack.SpecialAttackTF.gameObject.activeSelf == false)
                Data.self.CurPlayer.specialAttack.SpecialAttackTF.gameObject.SetActive(true);
        }
        if (stateInfo.normalizedTime >= 1)
        {
            Data.self.CurPlayer.specialAttack.SpecialAttackTF.gameObject.SetActive(false);
            Data.self.CurPlayer.SetState(Player.StateEnum.Move);
        }
    }
}
