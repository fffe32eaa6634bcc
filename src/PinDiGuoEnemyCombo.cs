/*
 * Combo behaviour that, while the attack target is not yet in range, pushes the Enemy forward at
 * flySpeed between flyStartTM and flyEndTM of the clip. At the end of the clip it resets curWalkI,
 * returns to Idle and clears invincibility.
 */
using UnityEngine;

public class PinDiGuoEnemyCombo : StateMachineBehaviour
{
    private Enemy target;
    public float flyStartTM = 0.1f;
    public float flyEndTM = 0.8f;
    public float flySpeed = 5;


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
        if (target.curStateType != Enemy.StateEnum.Combo)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            // Setting curWalkI back to 0 makes PinDiGuoEnemyWalk use MoveSpeed again.
            target.curWalkI = 0;
            target.SetState(Enemy.StateEnum.Idle);
            target.BeInvincible = false;
        }
        else
        {
            if (!target.CheckAttackTargetInRect())
            {
                // A window in normalized time: with 0.1 and 0.8, the lunge covers 10 to 80 percent
                // of the first play, and once in range the enemy holds its position.
                if (stateInfo.normalizedTime > flyStartTM && stateInfo.normalizedTime <= flyEndTM)
                {
                    target.myTF.Translate(Vector3.forward * flySpeed * Tool.deltaTime);
                }
            }
        }
    }
}
