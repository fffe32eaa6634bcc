using UnityEngine;

public class SkillPlayer : StateMachineBehaviour
{
    private GameObject curSkill;
	//初始化 
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.commonSkill != null)
        {
            curSkill = Data.self.CurPlayer.commonSkill;            
        }
        // When commonSkill is null on a first entry, curSkill is still null here and is
        // skipped.
        if (curSkill != null) curSkill.SetActive(true);        
        
        if (Data.self.CurPlayer.shadowTF)
        {
            Data.self.CurPlayer.shadowTF.gameObject.SetActive(false);
        }
        if (Data.self.CurPlayer.MyHPTF)
        {            
            // Scaling to zero hides the HP display during the skill without turning it off.
            Data.self.CurPlayer.MyHPTF.transform.localScale = Vector3.zero;
        }

        // Buttons are locked for the skill; IsPlayerInSkill also blocks attacks in Attack and
        // Move.
        Data.self.BeBtnDisable = true;
        Data.self.IsPlayerInSkill = true;        
    }
	//主循环
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.Skill) return;

        if (stateInfo.normalizedTime >= 1)
        {
            // Players with a skill end animation go through SkillEnd; the others return straight
            // to Move.
            if (Data.self.CurPlayer.IsHaveSkillAnima)
            {
                Data.self.CurPlayer.SetState(Player.StateEnum.SkillEnd);
            }
            else Data.self.CurPlayer.SetState(Player.StateEnum.Move);

			// Resets the animator speed in case the skill changed it.
			animator.speed = 1f;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Leaving the state undoes the changes made on entry, whichever way the state was left; only
        // the skill flag stays on into SkillEnd, whose script clears it once the end clip is over.
        if (curSkill != null) curSkill.SetActive(false);
        
        if (Data.self.CurPlayer.MyHPTF)
        { 
            Data.self.CurPlayer.MyHPTF.transform.localScale = Vector3.one;
        }
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.SkillEnd) Data.self.IsPlayerInSkill = false;
        if (Data.self.CurPlayer.shadowTF)
        {
            Data.self.CurPlayer.shadowTF.gameObject.SetActive(true);
        }
    }
}
