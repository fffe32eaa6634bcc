/*
 * Animator state behaviour whose enter hook is empty and whose update hook only checks for the
 * Attack state name.
 */
using UnityEngine;

public class Ani_Robot6_Attack : StateMachineBehaviour {
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!stateInfo.IsName("Attack"))
            return;

    }
}
