/*
 * Extends the normal enemy attack state so that entering it also restarts the rider's separate
 * bicycleEnemyAnim on its Attack clip from the beginning.
 */
using UnityEngine;

public class BicycleEnemyAttack : EnemyAttackNormal
{
    EnemyBicycle targetBicycle;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        if (targetBicycle == null)
        {
            targetBicycle = animator.transform.parent.GetComponent<EnemyBicycle>();
        }
        targetBicycle.bicycleEnemyAnim.Play("Attack", -1, 0);
    }
}
