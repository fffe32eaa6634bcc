/*
 * When the transform clip finishes, asks Player_CarAndRobot to switch to robot form; no Player
 * state is set here.
 */
using UnityEngine;

public class TransformPlayer : StateMachineBehaviour
{
	//主循环
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.Transform) return;
        if (stateInfo.normalizedTime >= 1)
        {
            Player_CarAndRobot.self.SetTransformRobot();
        }

    }
}
