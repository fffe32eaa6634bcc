/*
 * Animator state behaviour that drops a bubbled Enemy at bubbleDownSpeed each frame while it is in
 * BubbleDown. Once its height reaches the current player's height, it turns gravity back on, moves
 * the enemy from the sky list to the ground list, shows its shadow again and puts it into Hurt.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyBubbleDownNormal : StateMachineBehaviour
{
    private Enemy target;
    public float bubbleDownSpeed = 70;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.BubbleDown)
        {
            return;
        }
        // Translate works in local space by default, so "down" follows the enemy's own rotation.
        target.myTF.Translate(Vector3.down * bubbleDownSpeed * Tool.deltaTime);
        Vector3 temPos = target.myTF.position;
        // The player's y is the landing height; the <= test also catches a frame that steps past
        // it.
        if (temPos.y <= Data.self.CurPlayer.myTF.position.y)
        {
            target.myRigidbody.useGravity = true;
            Data.self.curSkyEnemyBionts.Remove(target);
            Data.self.curGroundEnemyBionts.Add(target);
            if (target.shadowTF)
            {
                target.shadowTF.gameObject.SetActive(true);
            }
            target.SetState(Enemy.StateEnum.Hurt);
        }
    }
}
