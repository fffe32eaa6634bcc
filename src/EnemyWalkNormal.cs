/*
 * Animator state behaviour for Walk. Without a move target, the Enemy goes Idle. With its attack
 * target in range and itself in camera, it also goes Idle, where the attack can start. Otherwise
 * it moves forward at MoveSpeed.
 */
using UnityEngine;

public class EnemyWalkNormal : StateMachineBehaviour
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

            if (target.biontType == BiontType.平底锅狼)
            {
                // Only 平底锅狼 has curWalkI reset here; PinDiGuoEnemyWalk reads curWalkI == 5 to pick
                // specialMoveSpeed.
                target.curWalkI = 0;
            }
        }
        else
        {
            // Translate moves along local forward, so movement follows the enemy's facing.
            target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
        }

        if (target.biontType == BiontType.狼牙棒狼)
        {
            target.CheckLYBComboPDG();
        }
    }
}
