/*
 * Death state for EnemyBicycle. On entry it plays the rider's Dead clip. Once this state's own
 * clip finishes while the enemy is still Dead, it spawns tuHaoEnemy at the rider animator's
 * position with the enemy's rotation, initialises it if it has an Enemy component, and calls
 * ShowDead.
 */
using UnityEngine;

public class BicycleEnemyDead : StateMachineBehaviour
{
    EnemyBicycle target;
    /// <summary>
    /// Reset on each entry. It limits the spawn and ShowDead to one time per death, because
    /// normalizedTime stays at or above 1 on the frames after the clip ends.
    /// </summary>
    bool isAlreadyDead;

    public float rotateSpeed= 10;//设置转动速度

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<EnemyBicycle>();
        }
        isAlreadyDead = false;
        target.bicycleEnemyAnim.Play("Dead", -1, 0);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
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
            Biont bo = Data.self.objectPool.SetSpawn(target.tuHaoEnemy, target.bicycleEnemyAnim.gameObject.transform.position, Quaternion.Euler(target.myTF.eulerAngles), null, true).GetComponent<Biont>();
            if (bo != null && bo.GetComponent<Enemy>())
            {
                bo.GetComponent<Enemy>().SpawnInit(false, IdleType.Idle0);
            }            
            target.ShowDead();
        }
    }
}
