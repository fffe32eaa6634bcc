/*
 * Descent behaviour for the rhino enemy. Each update in the Down state it moves down at
 * fallDownSpeed with its shadow following. Once within 2 units above the player's height, it
 * switches to YunOnGround.
 */
using UnityEngine;

//犀牛型奇怪
//下降动作

public class XiChenQiEnemyDown : StateMachineBehaviour {

	private XiChenQiEnemy target;
    public float fallDownSpeed;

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
        if (target.curStateType != Enemy.StateEnum.Down)
		{
			return;
		}

        target.myTF.Translate(Vector3.down * fallDownSpeed * Tool.deltaTime);
        target.SetShadowPos();
        Vector3 posV3 = target.myTF.position;
        // The check runs after the move, so the enemy can end up as much as one step's distance
        // below the threshold.
        if (posV3.y <= Data.self.CurPlayer.myTF.position.y + 2)
		{
			target.SetState(Enemy.StateEnum.YunOnGround);
		}
	}
}
