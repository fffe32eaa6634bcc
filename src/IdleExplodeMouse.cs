/*
 * Idle behaviour for the exploding mouse, where the attack step switches the enemy straight to the
 * Explode state.
 */
using UnityEngine;

//爆炸鼠
//待机动画，切换到爆炸动作

public class IdleExplodeMouse : EnemyIdleNormal
{
    protected override void SetAttack(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.SetState(Enemy.StateEnum.Explode);
    }
}
