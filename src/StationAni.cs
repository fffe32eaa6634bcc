/*
 * Animator state logic for the station. It gives the player control back when Idle1 is entered or
 * when Transform and ComeIn together last longer than stationAniCanMove, and it clears the Show,
 * Idle2 and Welcome bools on entering those states so each fires once.
 */
using UnityEngine;

public class StationAni : StateMachineBehaviour
{
    /// <summary>
    /// This timer accumulates only in Transform or ComeIn and resets to zero in any other state.
    /// </summary>
    float aniTime;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("Idle1"))
        {
            EndLessModeMgr.Instance.SetIsStationAni(false);
        }
        else if (stateInfo.IsName("Welcome") || stateInfo.IsName("Idle2") || stateInfo.IsName("Show"))
        {
            animator.SetBool("beShow", false);
            animator.SetBool("beIdle2", false);
            animator.SetBool("beWelcome", false);
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("Transform") || stateInfo.IsName("ComeIn"))
        {
            aniTime += Tool.deltaTime;
        }
        else
        {
            aniTime = 0;
        }

        // Past the threshold, control is returned on every update until the state changes.
        if (aniTime > EndLessModeMgr.Instance.stationAniCanMove)
        {
            EndLessModeMgr.Instance.SetIsStationAni(false);
        }
    }
}
