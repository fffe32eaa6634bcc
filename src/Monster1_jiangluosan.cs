/*
 * An Enemy that comes down by parachute: its come state restarts the Born clip, and the Born,
 * FlyDown and Land behaviours read its fields.
 */
using UnityEngine;
using LitJson;
public class Monster1_jiangluosan : Enemy
{
   public Transform jiangluosan;
   //向下移动的速度，看起来像降落伞靠近主角 
   public float movedownSpeed;
   public GameObject fallDownEffect;

   public override void SetComeState()
   {
      myAnimator.Play ("Born", -1, 0);
      curStateType = StateEnum.Born;
   }
}
