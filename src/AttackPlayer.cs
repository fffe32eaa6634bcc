/*
 * Drives the attack animation state. Each frame it keeps the normal-attack object shown and
 * refreshes the attack direction. The player returns to Move when control is lost or a skill
 * starts during the attack. It also returns to Move when attack input is off and the clip has
 * played through.
 */
using UnityEngine;

public class AttackPlayer : StateMachineBehaviour
{
    //主循环
    public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.Attack) return;

        if (!Data.self.CurPlayer.curNormalAttack.gameObject.activeSelf) Data.self.CurPlayer.curNormalAttack.gameObject.SetActive(true);
        // While attack input holds, the clip gets no end check, so only losing control or entering
        // a skill leaves it.
        if (Data.self.CurPlayer.isAttack)
        {
            Data.self.CurPlayer.GetAttackDirection();
            if (Data.self.CurPlayer.IsDisControl || Data.self.IsPlayerInSkill)
            {
                if (Data.self.CurPlayer.curStateType != Player.StateEnum.Move)
                {
                    Data.self.CurPlayer.SetState(Player.StateEnum.Move);
                    Data.self.CurPlayer.curNormalAttack.gameObject.SetActive(false);
                }
             }
        }
        else
        {
            Data.self.CurPlayer.GetAttackDirection();

            if (stateInfo.normalizedTime >= 1)// 1 为 100% 表示动画 整段 
            {
                Data.self.CurPlayer.SetState(Player.StateEnum.Move);
                Data.self.CurPlayer.curNormalAttack.gameObject.SetActive(false);
            }
        }
    }
}
