/*
 * Continues a Monster1_jiangluosan's descent in FlyDown at movedownSpeed until it is within
 * jumpheigh above the player's y. It then turns gravity back on and switches to Land, so physics
 * finishes the fall.
 */
using UnityEngine;
//每一隻怪獸都有一支
public class FlyDownJiangLuoSan : StateMachineBehaviour
{
   private Monster1_jiangluosan target;
   public float jumpheigh;

   override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
      if (target == null)
      {
         target = animator.transform.parent.GetComponent<Monster1_jiangluosan>();
      }
   }

   override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
      if (target == null)
      {
         OnStateEnter (animator, stateInfo, layerIndex);
         return;
      }
      if (target.curStateType != Enemy.StateEnum.FlyDown)
      {
         return;
      }
      target.myTF.Translate (Vector3.down * target.movedownSpeed * Tool.deltaTime);

      Vector3 targetpos=target.myTF.position;
      // e.g. jumpheigh 3 with the player at y 4: at y 8 the gap is 4 and it keeps sinking; at y 7
      // or lower it lands.
      if (targetpos.y - Data.self.CurPlayer.myTF.position.y <= jumpheigh)
      {
         target.myRigidbody.useGravity = true;
         target.SetState (Enemy.StateEnum.Land);
      }
   }
}
