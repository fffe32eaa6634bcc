/*
 * Animator state behaviour that only caches the parent Enemy on entry and adds no per-frame
 * behaviour.
 */
using UnityEngine;

public class EnemyDizzyNormal : StateMachineBehaviour
{
    private Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }
}
