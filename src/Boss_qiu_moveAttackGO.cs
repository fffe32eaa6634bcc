/*
 * Forward charge phase of Boss_qiu's move attack. Entry works out when the charge ends
 * (attackMoveDis / attackMoveSpeed seconds from now) and shows gunForwardEffect. Each frame the
 * boss moves forward until that time passes or isHitPlayer is set. On that first stop frame,
 * damage is applied if the player was hit, the warning is hidden, and the moveAttackBack trigger
 * is set.
 */
using UnityEngine;
public class Boss_qiu_moveAttackGO : StateMachineBehaviour
{
    private Boss_qiu target;
    /// <summary>
    /// Set on the first frame the charge stops, so damage, effects and the trigger fire only once
    /// per entry.
    /// </summary>
    private bool toBack;
    private float moveEndTime;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss_qiu>();
        }
        toBack = false;
        float tmTime = target.attackMoveDis / target.attackMoveSpeed;
        moveEndTime = Tool.time + tmTime;
        target.gunForwardEffect.SetActive(true);
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Attack)
        {
            return;
        }

        if (Tool.time >= moveEndTime || target.isHitPlayer)
        {
            if (!toBack)
            {
                if (target.attackTargetObj != null
                    && target.isHitPlayer)
                {
                    // Damage grows with chapter level. For example, base 100 plus 10 per level at
                    // level 3 gives 130, truncated to an int.
                    target.attackTargetObj.SetReceiveAttack((int)(target.attackGunDamage + target.attackGunDamageAddWithLevel * Data.self.GetChapterLv()),
                        Vector3.zero, false, target.attackGunHurtType);
                }
                toBack = true;
                target.HideAttackGunYuJing();
                if (target.isHitPlayer)
                {
                    target.ShowZhuangjiEffect();
                }
                animator.SetTrigger("moveAttackBack");
                target.gunForwardEffect.SetActive(false);
            }            
        }
        else
        {
            target.myTF.Translate(Vector3.forward * target.attackMoveSpeed * Tool.deltaTime);
        }
    }
}
