/*
 * Animator state behaviour that sets a deadline timeChangeToSpecial seconds ahead on entering the
 * state; its update is empty and CheckPlayer always returns false.
 */
using UnityEngine;

public class StandFollowC : StateMachineBehaviour
{
    public float timeChangeToSpecial;

    private float changeTm;


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // No deadline is set while FollowC.self is null, so changeTm keeps whatever value it had
        // before.
        if(FollowC.self == null)
        {
            return;
        }

        changeTm = timeChangeToSpecial + Tool.time;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    
    bool CheckPlayer()
    {
        return false;
    }
}
