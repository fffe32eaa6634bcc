/*
 * Death behaviour for EnemyFlag that matches EnemyDeadNormal, but on entry it also sets isDissolve
 * when the dying enemy is the main flag monster. FlagEnemyIdle and FlagEnemyWalk read that flag
 * through captain to let followers act on their own.
 */
using UnityEngine;

public class FlagEnemyDead : StateMachineBehaviour
{
    private EnemyFlag target;
    private bool isAlreadyDead;
    public float rotateSpeed = 10;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<EnemyFlag>();
        }
        isAlreadyDead = false;
        // Set when death starts, not at ShowDead, so followers react as soon as the main flag
        // monster begins dying.
        if (target.isMainFlgMonster)
        {
            target.isDissolve = true;
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Dead)
        {
            return;
        }
        if (target.isHaveDeadLine)
        {
            target.myTF.rotation = Quaternion.Slerp(target.myTF.rotation, target.lookQua, rotateSpeed * Tool.deltaTime);
        }
        if (stateInfo.normalizedTime >= 1)
        {
            if (!isAlreadyDead)
            {
                isAlreadyDead = true;
                target.ShowDead();
            }
        }
    }
}
