/*
 * Ascent behaviour for the rhino enemy. Each update in the Up state it rises at upSpeed with its
 * shadow following. On reaching flyheigh above the player it becomes attackable again and returns
 * to Idle.
 */
using UnityEngine;

//犀牛型奇怪
//往上飞行动作

public class XiChenQiEnemyUp : StateMachineBehaviour {

    private XiChenQiEnemy target;
    public float upSpeed;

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
        if (target.curStateType != Enemy.StateEnum.Up)
		{
			return;
		}

        target.myTF.Translate(Vector3.up * upSpeed * Tool.deltaTime);
        target.SetShadowPos();
        Vector3 posV3 = target.myTF.position;
        // Uses the same flyheigh that SubOnEnable uses for the spawn height, so the enemy returns
        // to its starting altitude, give or take one step.
        if (posV3.y >= Data.self.CurPlayer.myTF.position.y + target.flyheigh)
		{
            target.isCanAttack = true;
			target.SetState(Enemy.StateEnum.Idle);
		}
	}
}
