/*
 * Waiting loop of the rhino enemy's skill 2. Entering shows XiRabbitEffect and starts a maxTime
 * timeout. Each update in the Attack state sets IsRabbitIn once rabbitTarget is gone or inactive.
 * On timeout it returns the enemy to Idle and undoes the effect, the IsAttack2 flag, invincibility
 * and the skill object.
 */
using UnityEngine;

//犀牛型奇怪
//技能2中的循环时间中动画

public class XiChenQiEnemyAttack2Loop : StateMachineBehaviour
{
    private XiChenQiEnemy target;
    public float maxTime = 5;
    private float timeOut;
    private NormalSkill attack;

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

        target.XiRabbitEffect.SetActive(true);

        // Example: entering at time 12 with maxTime 5 ends the loop at 17 if nothing else has
        // moved the state on.
        timeOut = Tool.time + maxTime;
        attack = target.attacks[target.curAttackI];
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        //如果怪物脚本为空，则重新获取脚本
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Attack)
        {
            return;
        }

        // A missing rabbitTarget and an inactive one both count as the rabbit being in. The check
        // repeats every update and sets the flag each time.
        if (target.rabbitTarget == null || !target.rabbitTarget.transform.gameObject.activeInHierarchy)
        {
            animator.SetBool("IsRabbitIn", true);
            target.XiRabbitEffect.SetActive(false);
        }

        // This cleanup mirrors XiChenQiEnemyAttack2End's exit, so a timed-out skill 2 also leaves
        // IsAttack2 false and the skill object hidden.
        if (Tool.time >= timeOut)
        {
            target.SetState(Enemy.StateEnum.Idle);

            target.XiRabbitEffect.SetActive(false);

            animator.SetBool("IsAttack2", false);

            if (target.BeInvincible)
            {
                target.BeInvincible = false;
            }

            if (attack != null && attack.gameObject.activeSelf)
            {
                attack.gameObject.SetActive(false);
            }
        }
    }
}
