/*
 * Death behaviour for the rhino enemy. Each update in the Dead state it tilts toward lookQua when
 * isHaveDeadLine is set. It sinks at dieDownSpeed until it is within 2 units above the player's
 * height, then calls ShowDead a single time.
 */
using UnityEngine;

//犀牛型奇怪
//怪物死亡动画状态监听

public class XiChenQiEnemyDead : StateMachineBehaviour {
	
	private XiChenQiEnemy target;
	private bool isAlreadyDead;
    public float rotateSpeed = 10;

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

		isAlreadyDead = false;
    }

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.Dead)
		{
			return;
		}

        if (target.isHaveDeadLine)//需要倾斜到底
        {
            // Slerp clamps its factor, so rotateSpeed times deltaTime is the share of the
            // remaining turn taken per update. For example, 10 × 0.016 turns 16% of the way.
            target.myTF.rotation = Quaternion.Slerp(target.myTF.rotation, target.lookQua, rotateSpeed * Tool.deltaTime);
        }

        Vector3 posV3 = Data.self.CurPlayer.myTF.position;
        // Example: with the player at y 0, the enemy at y 8 and dieDownSpeed 4, the enemy falls
        // for about 1.5 seconds before y reaches 2. Translate works in local space, so a tilt
        // changes the fall direction.
        if (posV3.y + 2 < target.myTF.position.y)
        {
            target.myTF.Translate(Vector3.down * target.dieDownSpeed * Tool.deltaTime);
            target.SetShadowPos();
        }
        else if(!isAlreadyDead)
        {
            isAlreadyDead = true;
            target.ShowDead();
        }
    }
}
