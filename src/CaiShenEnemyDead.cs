/*
 * Death-state behaviour for a SkyEnemy. On entry it works out a speed that carries the body down
 * to the player's height in downTime seconds. Each update then sinks the body, tilting it toward
 * lookQua when needed, and once the time is up it calls ShowDead a single time.
 */
using UnityEngine;

//猫财神
//怪物死亡动画状态监听

public class CaiShenEnemyDead : StateMachineBehaviour {

	private SkyEnemy target;
	private bool isAlreadyDead;

    public float downTime;  //下落的时间
    private float downEndTime;
    /// <summary>
    /// 下落速度
    /// </summary>
    private float downSpeed;

    public float rotateSpeed = 10;

    private void GetEnemyState(Animator animator)
	{
		// The animator sits on a child object, so the enemy script is looked up on its parent.
		target = animator.transform.parent.GetComponent<SkyEnemy>();
		
    }

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			GetEnemyState(animator);
		}

		isAlreadyDead = false;
        downEndTime = Tool.time + downTime;
        // Speed is the height gap divided by the duration. For example, 6 units above the player
        // with downTime 2 gives 3 units per second, so the body is level with the player when
        // downEndTime is reached.
        downSpeed = Mathf.Abs(target.myTF.position.y - Data.self.CurPlayer.myTF.position.y) / downTime;
    }


	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			// Entering again restarts the fall timer and recomputes the speed from the current
			// height.
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.Dead)
		{
			return;
		}

        if (target.isHaveDeadLine)//需要倾斜到底
        {
            target.myTF.rotation = Quaternion.Slerp(target.myTF.rotation, target.lookQua, rotateSpeed * Tool.deltaTime);
        }

        if (Tool.time >= downEndTime)
        {
            if (!isAlreadyDead)
            {
                isAlreadyDead = true;
                target.ShowDead();
            }
        }
        else
        {
            // Translate defaults to local space, so once the body is tilted the fall follows its
            // own down axis.
            target.myTF.Translate(Vector3.down * downSpeed * Tool.deltaTime);
            target.SetShadowPos();
        }
    }

}
