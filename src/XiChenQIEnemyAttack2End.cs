/*
 * End-of-skill-2 behaviour for the rhino enemy. When the clip finishes in the Attack state it
 * moves the enemy to Provocation. On exit it clears the IsAttack2 and IsRabbitIn animator flags,
 * drops invincibility and hides the skill object.
 */
using UnityEngine;

//犀牛型奇怪
//技能2的结束动作

public class XiChenQiEnemyAttack2End : StateMachineBehaviour {

	private XiChenQiEnemy target;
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
        // The skill is cached on entry so that exit hides the skill chosen at entry, whatever
        // curAttackI is by then.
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

        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Provocation);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        {
            // IsAttack2 is set by XiChenQiEnemyAttack2Start and IsRabbitIn by
            // XiChenQiEnemyAttack2Loop. Clearing both here lets the next skill 2 start with both
            // false.
            animator.SetBool("IsAttack2", false);
            animator.SetBool("IsRabbitIn", false);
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
