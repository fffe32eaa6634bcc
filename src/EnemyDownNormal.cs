/*
 * Animator state behaviour that acts once the Down clip has finished while the Enemy is in Down:
 * 巫师狼 enemies move to YunOnGround and every other type moves to Up.
 */
using UnityEngine;

public class EnemyDownNormal : StateMachineBehaviour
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
        if (target.curStateType != Enemy.StateEnum.Down)
        {
            return;
        }
        // normalizedTime reaches 1 at the end of one full play of the state's clip.
        if (stateInfo.normalizedTime >= 1)
        {
            if (target.biontType == BiontType.巫师狼)
            {
                target.SetState(Enemy.StateEnum.YunOnGround);
            }
            else
            {
                target.SetState(Enemy.StateEnum.Up);
            }
        }
    }
}
