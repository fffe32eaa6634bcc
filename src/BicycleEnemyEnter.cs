/*
 * Entrance state for EnemyBicycle. Each frame, the enemy moves forward at MoveSpeed until it has
 * no move target, or until its attack target is inside its rect while it is visible on camera;
 * then it switches to Idle.
 */
using UnityEngine;

public class BicycleEnemyEnter : StateMachineBehaviour
{
    EnemyBicycle target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<EnemyBicycle>();
        }
        target.bicycleEnemyAnim.Play("Enter", -1, 0);    
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Enter)
        {
            return;
        }

        // With no move target, Idle is set without replaying the rider clip here. Only the
        // in-range branch also plays Idle on bicycleEnemyAnim.
        if (!target.CheckMoveTarget())
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
        else if (target.CheckAttackTargetInRect() && target.GetBeInCamera())
        {
            target.SetState(Enemy.StateEnum.Idle);
            target.bicycleEnemyAnim.Play("Idle", -1, 0);
        }
        else
        {
            target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
        }
    }
}
