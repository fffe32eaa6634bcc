/*
 * Base for projectile components. It holds the owner's transform and side, and
 * SetCheckTargetLayerMask maps that side to the one layer its hits should damage.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
    public enum SelfType
    {
        Player,
        Enemy,
        FollowT,
        Car,
        SupportPlane,
    }

    protected Transform thisTF;

    // 所属 角色类型
    public SelfType selfType;
    //攻击目标层
    protected int attackTargetLayer;

   /// <summary>
   /// SupportPlane matches neither branch, so attackTargetLayer keeps the value it already had, 0
   /// by default.
   /// </summary>
   protected void SetCheckTargetLayerMask()
    {
        if (selfType == SelfType.Player || selfType == SelfType.FollowT || selfType == SelfType.Car)
        {
            attackTargetLayer = LayerMask.NameToLayer("Enemy"); 
        }
        else if (selfType == SelfType.Enemy)
        {
            attackTargetLayer = LayerMask.NameToLayer("Player"); 
        }
    }

}
