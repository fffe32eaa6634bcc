/*
 * Extends the normal idle state so that entering it also restarts the rider's bicycleEnemyAnim on
 * its Idle clip, making the rider animator follow the main one.
 */
using UnityEngine;

public class BicycleEnemyIdle : EnemyIdleNormal
{
    EnemyBicycle targetBicycle;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        if (targetBicycle == null)
        {
            targetBicycle = animator.transform.parent.GetComponent<EnemyBicycle>();
        }
        targetBicycle.bicycleEnemyAnim.Play("Idle", -1, 0);
    }
}
