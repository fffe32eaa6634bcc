/*
 * Skill wind-up. On entry it shows the skill object, hides the shadow and HP display, and sets the
 * button-disabled and in-skill flags. When the clip ends it moves on to Skill.
 */
using UnityEngine;

public class SkillPreCar5 : StateMachineBehaviour
{
    /// <summary>
    /// Last commonSkill seen; an earlier entry's object is kept when commonSkill is now null.
    /// </summary>
    private GameObject curSkill;
	//初始化 
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.commonSkill != null)
        {
            curSkill = Data.self.CurPlayer.commonSkill;            
        }
        // When commonSkill is null on a first entry, curSkill is still null here and activation
        // is skipped.
        if (curSkill != null)
        {
            curSkill.SetActive(true);
        }

        if (Data.self.CurPlayer.shadowTF)
        {
            Data.self.CurPlayer.shadowTF.gameObject.SetActive(false);
        }
        if (Data.self.CurPlayer.MyHPTF)
        {
            Data.self.CurPlayer.MyHPTF.transform.localScale = Vector3.zero;
        }
        // This state has no exit handler, so these changes carry into Skill.
        Data.self.BeBtnDisable = true;
        Data.self.IsPlayerInSkill = true;
    }
	//主循环
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.SkillPre) return;

        if (stateInfo.normalizedTime >= 1)
        {
            Data.self.CurPlayer.SetState(Player.StateEnum.Skill);
        }
    }
}
