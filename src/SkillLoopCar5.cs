/*
 * Holds the Skill state for loopTime seconds of Tool.deltaTime rather than clip time, then moves
 * to SkillEnd. With loopTime 2, the switch comes on the first frame the total reaches 2.
 */
using UnityEngine;

public class SkillLoopCar5 : StateMachineBehaviour
{
    public float loopTime = 2;
    private float loopTm;
	//初始化 
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        loopTm = 0;
    }
	//主循环
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.Skill) return;

        loopTm += Tool.deltaTime;
        if(loopTm >= loopTime) 
            Data.self.CurPlayer.SetState(Player.StateEnum.SkillEnd);
    }
}
