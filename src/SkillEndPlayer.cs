/*
 * Skill-end animation. When the clip finishes, it returns to Move and clears the in-skill flag.
 * Leaving the state always restores the HP display scale that the skill states set to zero.
 */
using UnityEngine;

public class SkillEndPlayer : StateMachineBehaviour {
    //主循环
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.SkillEnd) return;
        if (stateInfo.normalizedTime >= 1) {
            Data.self.CurPlayer.SetState(Player.StateEnum.Move);
            Data.self.IsPlayerInSkill = false;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
        if (Data.self.CurPlayer.MyHPTF != null)
            Data.self.CurPlayer.MyHPTF.transform.localScale = Vector3.one;
    }
}
