/*
 * Walk behaviour like EnemyWalkNormal, but it picks the speed from curWalkI: a value of 5 uses
 * specialMoveSpeed and any other value uses MoveSpeed. Reaching the target while in camera resets
 * curWalkI to 0 before going Idle.
 */
using UnityEngine;

public class PinDiGuoEnemyWalk : StateMachineBehaviour
{
    private Enemy target;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Walk)
        {
            return;
        }
        if (!target.CheckMoveTarget())
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
        else if (target.CheckAttackTargetInRect() && target.GetBeInCamera())
        {
            target.SetState(Enemy.StateEnum.Idle);
            target.curWalkI = 0;
        }
        else
        {
            // This behaviour only reads curWalkI here and resets it in the branch above.
            if (target.curWalkI == 5)
            {
                target.myTF.Translate(Vector3.forward * target.specialMoveSpeed * Tool.deltaTime);
            }
            else
            {
                target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
            }
        }
    }
}
