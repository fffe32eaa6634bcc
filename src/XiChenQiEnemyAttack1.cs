/*
 * Skill 1 behaviour for the rhino enemy. Entering switches the current skill object on, and each
 * update in the Attack state drives animator speed from the skill's curve. Once the skill object
 * is inactive and the clip has finished, it restores speed, drops invincibility, and goes to
 * Provocation for skill 1 or Idle otherwise.
 */
using UnityEngine;

//犀牛型奇怪
//技能1

public class XiChenQiEnemyAttack1 : StateMachineBehaviour
{
    private Enemy target;  // script of the enemy enemy
    private NormalSkill attack;

    private void GetEnemyState(Animator animator)
    {
        target = animator.transform.parent.GetComponent<Enemy>();
    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            GetEnemyState(animator);
        }

        attack = target.attacks[target.curAttackI];
        attack.gameObject.SetActive(true);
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

        //播放剩余时间
        if (animator.speed > 0)
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);

        // Skill index 1 keeps the enemy invincible for as long as this state lasts.
        if (target.curAttackI == 1 && !target.BeInvincible)
        {
            target.BeInvincible = true;
        }

        if (!attack.gameObject.activeSelf && stateInfo.normalizedTime >= 1)
        {
            animator.speed = 1f;//由于技能的检测需要调用的是enemy的全局变量，因此speed需要设置为1

            if (target.BeInvincible)
            {
                target.BeInvincible = false;
            }
            if (target.curAttackI == 1)
            {
                target.SetState(Enemy.StateEnum.Provocation);
            }
            else
            {
                target.SetState(Enemy.StateEnum.Idle);
            }

        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Hides the skill object if it is still active when the state is left.
        if (attack != null && attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
    }
}
