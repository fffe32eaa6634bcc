/*
 * Animator state behaviour that, over transformTm seconds, lifts the parent Enemy by targetH and
 * grows its scale at a steady rate toward targetScale. When the time is up, it moves the enemy
 * from the ground list to the sky list in Data.self, marks it inBubble and schedules SetBubbleDown
 * after bubbleStayTm. OnStateEnter works out per-second rates from the enemy's current scale.
 * OnStateUpdate applies those rates each frame while curStateType is BubbleControl, and isOver
 * makes the end step run once per entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyBubbleControlNormal : StateMachineBehaviour
{
    private Enemy target;
    public float transformTm = 2;
    public Vector3 targetScale = new Vector3(1.2f, 1.2f, 1.2f);
    public float targetH = 20;
    private float endTransformTm;
    private bool isOver;
    private Vector3 temPos = Vector3.zero;
    private Vector3 temScale = Vector3.zero;
    private float upSpeed;
    private Vector3 scaleSpeed;
    public float bubbleStayTm = 5;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }

        if (target.shadowTF)
        {
            target.shadowTF.gameObject.SetActive(false);
        }

        endTransformTm = transformTm + Tool.time;
        isOver = false;
        // Height per second: targetH 20 over transformTm 2 gives 10 units per second. transformTm
        // must be above zero for this rate and scaleSpeed to be finite.
        upSpeed = targetH / transformTm;

        // Scale rate is measured from the scale at entry, so an enemy that is already larger grows
        // by less.
        scaleSpeed = (targetScale - target.myTF.localScale) / transformTm;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.BubbleControl)
        {
            return;
        }
        if (isOver)
        {
            return;
        }
        if (Tool.time < endTransformTm)
        {
            temPos = target.myTF.position;
            temPos.y += upSpeed * Tool.deltaTime;
            target.myTF.position = temPos;

            temScale = target.myTF.localScale;
            temScale += scaleSpeed * Tool.deltaTime;
            target.myTF.localScale = temScale;
        }
        else
        {
            isOver = true;
            Data.self.curGroundEnemyBionts.Remove(target);
            Data.self.curSkyEnemyBionts.Add(target);
            target.BeInvincible = false;
            target.inBubble = true;
            // Snaps to targetScale exactly, because stepping by frame time can land slightly short
            // of it or past it.
            target.myTF.localScale = targetScale;
            Tool.SetCoroutine(target, () => { target.SetBubbleDown(); }, bubbleStayTm, false);
        }
    }
}
