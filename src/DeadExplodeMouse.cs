/*
 * Death-state behaviour for the exploding mouse. When the death clip finishes it shows
 * deadPreEffect and calls ShowDead once. After that, every countCD seconds it passes a falling
 * count to SetCount, starting at 2.
 */
using UnityEngine;

//爆炸鼠
//死亡动画状态监听

public class DeadExplodeMouse : StateMachineBehaviour {

    private Monster2 target;
    private bool isAlreadyDead;
    /// <summary>
    /// 倒计时，用于生成倒数的数字
    /// </summary>
    private float countTm;
    /// <summary>
    /// 生成数字的cd
    /// </summary>
    private float countCD = 0.3f;
    private int index;

    private void GetEnemyState(Animator animator)
	{
		target = animator.transform.parent.GetComponent<Monster2>();
		
    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            GetEnemyState(animator);
        }

        isAlreadyDead = false;

        // The count starts at 2 and drops by one per tick. For example, ShowDead at t=10 with
        // countCD 0.3 gives SetCount(2) at 10, SetCount(1) at 10.3 and SetCount(0) at 10.6.
        index = 2;
        target.SetCountAngle();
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

        if (stateInfo.normalizedTime >= 1 && !isAlreadyDead)
        {
            isAlreadyDead = true;

            if (target.deadPreEffect)
            {
                target.deadPreEffect.SetActive(true);
            }

            target.ShowDead();
        }

        // countTm keeps its old value across entries, so the first tick after ShowDead fires in
        // that same update unless countTm is still ahead of the current time.
        if (isAlreadyDead && Tool.time >= countTm)
        {
            countTm = countCD + Tool.time;
            target.SetCount(index);
            index--;
        }
    }
}
