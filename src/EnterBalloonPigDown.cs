/*
 * Animator state behaviour for a BruceLeeEnemy's entry. On entering, it places the enemy at the
 * player's position plus adjustPos, keeps the enemy's own z, shows its bodies and sets the descent
 * speed. Each frame in the Enter state it moves down. Once it is within targetH above the player
 * while still invincible, it stops, drops invincibility and starts the enemy's countdown, only
 * once per entry.
 */
using UnityEngine;

public class EnterBalloonPigDown : StateMachineBehaviour
{
    BruceLeeEnemy target;
    /// <summary>
    /// 飞行的调整值
    /// </summary>
    public Vector3 adjustPos;
    /// <summary>
    /// 离人的距离目标
    /// </summary>
    public float targetH;
    /// <summary>
    /// 向下冲击的速度
    /// </summary>
    public float moveDownSpeed;
    float speed;
    
    bool isReachTarget;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<BruceLeeEnemy>();
        Vector3 tarPos = Data.self.CurPlayer.myTF.position+ adjustPos;
        // Keeps the enemy's own depth; only x and y follow the player.
        tarPos.z = target.myTF.position.z;
        target.myTF.position = tarPos;
        speed = moveDownSpeed;
        isReachTarget = false;
        
        target.SetBodys(true);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Enter)
            return;
        // This still runs after the target height is reached, but with speed 0 it no longer moves.
        target.myTF.Translate(Vector3.down * speed * Tool.deltaTime);

        if (!isReachTarget)
        {
            // Both conditions must hold. Example: with the player at y 0 and targetH 2, the
            // descent stops once the enemy's y is 2 or lower.
            if (target.myTF.position.y - Data.self.CurPlayer.myTF.position.y <= targetH && target.BeInvincible)
            {
                isReachTarget = true;
                target.BeInvincible = false;
                speed = 0;
                target.SetCountDown();
            }
        }
    }
}
