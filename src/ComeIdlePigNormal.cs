/*
 * Holds an Enemy in ComeIdle until the player comes within detectionRadius along z, or until it is
 * already awake. It then wakes it, turns it toward the player along z, mirrors its model to match
 * IsFaceRight and calls SetComeState to begin its approach. Monsters flagged isMonster7 are
 * mirrored by negating the y Euler angle, and all others by negating the x scale.
 */
using UnityEngine;
//每一隻怪獸都有一支 保存在父级 
public class ComeIdlePigNormal : StateMachineBehaviour
{
    protected Enemy target;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo,int layerIndex)
    { 
        if (target ==null)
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
        if(target.curStateType!= Enemy.StateEnum.ComeIdle)
            return;
        Vector3 targetpos=target.myTF.position;  
        // Only the z gap counts; e.g. enemy z 10, player z 4 and radius 8 give 6 < 8, which wakes
        // it. isAwake latches, so a later larger gap still lets it come.
        if(Mathf.Abs(targetpos.z - Data.self.CurPlayer.myTF.position.z) < target.detectionRadius || target.isAwake)
        {
            target.isAwake = true;
            // The look vector has only a z part, so the root faces straight along +z or -z toward
            // the player.
            target.myTF.rotation = Quaternion.LookRotation(new Vector3(0, 0, Data.self.CurPlayer.myTF.position.z - target.myTF.position.z));
            if (!target.IsFaceRight)
            {
                // Both branches rebuild from initAngle or initScale instead of flipping the
                // current value, so repeated calls never toggle the facing back.
                if (target.isMonster7)
                {
                    target.myAnimator.transform.localEulerAngles = new Vector3(target.initAngle.x, -target.initAngle.y, target.initAngle.z);
                }
                else
                {
                    target.myAnimator.transform.localScale = new Vector3(-target.initScale.x, target.initScale.y, target.initScale.z);
                }
            }
            else
            {
                if (target.isMonster7)
                {
                    target.myAnimator.transform.localEulerAngles = new Vector3(target.initAngle.x, target.initAngle.y, target.initAngle.z);
                }
                else
                {
                    target.myAnimator.transform.localScale = new Vector3(target.initScale.x, target.initScale.y, target.initScale.z);
                }
            } 
            target.SetComeState();
        }
    }
}
