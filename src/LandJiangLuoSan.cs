/*
 * Runs Monster1_jiangluosan's Land state. Entry hides the jiangluosan transform and the fall-down
 * effect and shows the shadow, undoing what Born turned on. When the clip finishes, it switches to
 * Idle, drops invincibility, turns the root toward moveTargetObj along z and mirrors the model's x
 * scale if facing left.
 */
using UnityEngine;
//每一隻怪獸都有一支
public class LandJiangLuoSan : StateMachineBehaviour
{
   private Monster1_jiangluosan target;
   override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
      if (target == null)
      {
         target = animator.transform.parent.GetComponent<Monster1_jiangluosan>();
      }
      if (target.jiangluosan)
      {
         target.jiangluosan.gameObject.SetActive(false);
      }
      if (target.shadowTF)
      {
         target.shadowTF.gameObject.SetActive(true);
      }
      if (target.fallDownEffect)
      {
         target.fallDownEffect.SetActive(false);
      }
   }

   override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
      if (target == null)
      {
         OnStateEnter(animator, stateInfo, layerIndex);
         return;
      }
      if (target.curStateType != Enemy.StateEnum.Land)
      {
         return;
      }
      if(stateInfo.normalizedTime >= 1)
      {
         target.SetState (Enemy.StateEnum.Idle);
         target.BeInvincible = false;
         // Facing here comes from the move target's z, not the player's as in ComeIdle.
         target.myTF.rotation = Quaternion.LookRotation(new Vector3(0, 0, target.moveTargetObj.myTF.position.z - target.myTF.position.z));
         // Only the left-facing case is set; facing right leaves the current scale as it is.
         if (!target.IsFaceRight)
         {
             target.myAnimator.transform.localScale = new Vector3(-target.initScale.x, target.initScale.y, target.initScale.z);
         }
      }
   }
}
