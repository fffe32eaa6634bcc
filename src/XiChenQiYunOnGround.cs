/*
 * Landed behaviour for the rhino enemy. Once its clip has played through in the YunOnGround state,
 * it sends the enemy back to Up, closing the loop with XiChenQiEnemyDown and XiChenQiEnemyUp.
 */
using UnityEngine;

//犀牛型奇怪
//落到地上的动作

public class XiChenQiYunOnGround : StateMachineBehaviour
{
    private XiChenQiEnemy target;

    private void GetEnemyState(Animator animator)
    {
        target = animator.transform.parent.GetComponent<XiChenQiEnemy>();

    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            GetEnemyState(animator);
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.YunOnGround)
        {
            return;
        }

        // A normalizedTime of 1 marks one full play of the clip.
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Up);
        }
    }
}
