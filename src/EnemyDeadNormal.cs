/*
 * Animator state behaviour for Enemy death: while the state is Dead, it slerps the enemy toward
 * lookQua if isHaveDeadLine is set, and calls ShowDead once the clip has played through.
 */
using UnityEngine;

public class EnemyDeadNormal : StateMachineBehaviour
{
    private Enemy target;
    private bool isAlreadyDead;
    public float rotateSpeed = 10;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        // Reset on each entry, so ShowDead can fire again when the state is entered anew.
        isAlreadyDead = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if(target.curStateType != Enemy.StateEnum.Dead)
        {
            return;
        }
        if (target.isHaveDeadLine)
        {
            // Slerp clamps its factor to 0..1, so rotateSpeed times frame time eases toward
            // lookQua, and a factor of 1 or more snaps fully.
            target.myTF.rotation = Quaternion.Slerp(target.myTF.rotation, target.lookQua, rotateSpeed * Tool.deltaTime);
        }
        // normalizedTime keeps rising past 1 on later frames, so isAlreadyDead limits ShowDead to
        // one call.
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
