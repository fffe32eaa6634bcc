/*
 * Start of the rhino enemy's skill 2. Entering restarts the current skill object and raises
 * IsAttack2. Each update in the Attack state keeps the enemy invincible while skill 1 is selected.
 */
using UnityEngine;

//犀牛型奇怪
//技能2的初始化

public class XiChenQiEnemyAttack2Start : StateMachineBehaviour {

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

        attack = target.attacks[target.curAttackI];
        // Switching the object off before on makes Unity run its disable and enable callbacks even
        // if it was left active.
        attack.gameObject.SetActive(false);
        attack.gameObject.SetActive(true);

        // IsAttack2 is cleared again by the loop's timeout and by XiChenQiEnemyAttack2End's exit.
        animator.SetBool("IsAttack2", true);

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

        if (target.curAttackI == 1 && !target.BeInvincible)
        {
            target.BeInvincible = true;
        }
    }
}
