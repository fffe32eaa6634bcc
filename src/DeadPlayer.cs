/*
 * Death animation that calls Player.SetDead once, when the clip first reaches its end.
 */
using UnityEngine;

public class DeadPlayer : StateMachineBehaviour
{
    /// <summary>
    /// Reset on each entry so that SetDead is not called again on later frames past the end.
    /// </summary>
    private bool isDead = false;
    //初始化 
    public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        isDead = false;
    }
    //主循环
    public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.Dead) return;
        if (stateInfo.normalizedTime >= 1 && isDead == false)
        {
            isDead = true;
            Data.self.CurPlayer.SetDead();
        }
    }
}
