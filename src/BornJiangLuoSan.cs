/*
 * Runs a Monster1_jiangluosan's Born animator state. On entry it turns the root toward +x, makes
 * the monster invincible, shows the jiangluosan transform and the fall-down effect, hides the
 * shadow and turns gravity off. Each update then lowers it at movedownSpeed, and once the clip has
 * played through once it hands off to FlyDown.
 */
using UnityEngine;
//每一隻怪獸都有一支
public class BornJiangLuoSan : StateMachineBehaviour
{
   private Monster1_jiangluosan target;
   override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
      if (target == null)
      {
         // The monster component sits on the Animator's parent, so the lookup goes through
         // transform.parent; the result is cached for later entries.
         target = animator.transform.parent.GetComponent<Monster1_jiangluosan>();
      }
      target.myTF.rotation = Quaternion.LookRotation (Vector3.right);
      target.BeInvincible = true;
      if (target.jiangluosan)
      {
         target.jiangluosan.gameObject.SetActive (true);
      }
      if (target.shadowTF)
      {
         target.shadowTF.gameObject.SetActive (false);
      }
      if (target.fallDownEffect)
      {
         target.fallDownEffect.SetActive (true);
      }
      target.myRigidbody.useGravity = false;
   }

   override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
      if (target == null)
      {
         // If an update comes before the target is cached, the lookup runs here and movement
         // starts on the next frame.
         OnStateEnter (animator, stateInfo, layerIndex);
         return;
      }
      // Descent happens only while the logic state is still Born, so nothing moves once SetState
      // has switched it.
      if (target.curStateType != Enemy.StateEnum.Born)
      {
         return;
      }
      target.myTF.Translate (Vector3.down * target.movedownSpeed * Tool.deltaTime);
      // normalizedTime reaches 1 at the end of the first full play of the clip.
      if (stateInfo.normalizedTime >= 1)
      {
         target.SetState (Enemy.StateEnum.FlyDown);
      }
   }
}
