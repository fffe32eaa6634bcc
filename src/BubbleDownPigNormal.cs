/*
 * Drives a generic Enemy's BubbleDown state. It sinks at bubbleDownSpeed until its height reaches
 * the current player's y. It then turns gravity on, moves from the sky enemy list to the ground
 * enemy list, shows its shadow and switches to Hurt.
 */
using UnityEngine;
using System.Collections.Generic;
//每一隻怪獸都有一支
public class BubbleDownPigNormal : StateMachineBehaviour
{
    private Enemy target;

    /// <summary>
    /// Units per second, scaled by Tool.deltaTime; e.g. 70 with a 0.02 s step sinks 1.4 units per
    /// frame.
    /// </summary>
    public float bubbleDownSpeed = 70; 

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    { 
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }

    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.BubbleDown)
            return;
        target.myTF.Translate(Vector3.down * bubbleDownSpeed * Tool.deltaTime);
        
        Vector3 targetpos = target.myTF.position;
        // The landing height is the player's y, not a ground raycast.
        if (targetpos.y <= Data.self.CurPlayer.myTF.position.y)
        {   
            target.myRigidbody.useGravity = true;

            Data.self.curSkyEnemyBionts.Remove(target);
            Data.self.curGroundEnemyBionts.Add(target);
            
            if (target.shadowTF) target.shadowTF.gameObject.SetActive(true);

            target.SetState(Enemy.StateEnum.Hurt);
        }
    }


}
