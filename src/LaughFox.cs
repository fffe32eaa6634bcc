/*
 * Holds an Enemy in its Laugh state for one play of the clip and then returns it to Idle; the
 * Enemy is found on the Animator's parent and cached.
 */
using UnityEngine;
//每一隻怪獸都有一支
public class LaughFox : StateMachineBehaviour
{
   private  Enemy target;
   override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
      if(target ==null)  target=animator.transform.parent.GetComponent<Enemy>();
   }
   override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
      if (target == null)
      {
         OnStateEnter(animator, stateInfo, layerIndex);
         return;
      }
      if(target.curStateType!= Enemy.StateEnum.Laugh)
         return;
      // normalizedTime 1 marks the end of the first full play.
      if(stateInfo.normalizedTime >= 1)
      {
         target.SetState (Enemy.StateEnum.Idle);
      }
   }
}
