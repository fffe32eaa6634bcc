/*
 * Animator state behaviour that holds an Enemy in ComeIdle until the player comes within
 * detectionRadius along z, or until the enemy is already awake. It then sets isAwake, turns the
 * enemy to face the player along z, mirrors its model to match its facing and hands off to
 * SetComeState.
 */
using UnityEngine;

public class EnemyComeIdleNormal : StateMachineBehaviour
{
    protected Enemy target;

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
        if (target.curStateType != Enemy.StateEnum.ComeIdle)
        {
            return;
        }
        Vector3 temPos = target.myTF.position;
        // Only the z distance counts; x and y are ignored. Once isAwake is set, the range test no
        // longer matters.
        if (Mathf.Abs(temPos.z - Data.self.CurPlayer.myTF.position.z) < target.detectionRadius || target.isAwake)
        {
            target.isAwake = true;
            // The direction has only a z part, so the enemy faces straight along z toward the
            // player.
            target.myTF.rotation = Quaternion.LookRotation(new Vector3(0, 0, Data.self.CurPlayer.myTF.position.z - target.myTF.position.z));
            // Facing left is shown by negating the y angle for isMonster7 models and the x scale
            // for all others, both relative to initAngle and initScale. Facing right restores
            // those initial values.
            if (!target.IsFaceRight)
            {
                if (target.isMonster7)
                {
                    target.myAnimator.transform.localEulerAngles = new Vector3(target.initAngle.x, -target.initAngle.y, target.initAngle.z);
                }
                else
                {
                    target.myAnimator.transform.localScale = new Vector3(-target.initScale.x, target.initScale.y, target.initScale.z);
                }
            }
            else if (target.isMonster7)
            {
                target.myAnimator.transform.localEulerAngles = new Vector3(target.initAngle.x, target.initAngle.y, target.initAngle.z);
            }
            else
            {
                target.myAnimator.transform.localScale = new Vector3(target.initScale.x, target.initScale.y, target.initScale.z);
            }
            target.SetComeState();
        }
    }
}
