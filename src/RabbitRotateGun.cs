/*
 * Keeps this transform on farther's position and eases its local rotation toward the rabbit's
 * current attack target. When there is no live, targetable enemy in camera view, it eases back to
 * local forward.
 */
using UnityEngine;

/// <summary>
/// 枪口朝向兔子当前攻击目标旋转
/// </summary>
public class RabbitRotateGun : MonoBehaviour
{
    Transform myTF;                                     //自己的坐标
    public Transform farther;                           //自己的父亲
    public RabbitBase rabbit;
    Vector3 TargetPos;
    // Use this for initialization
    void Awake()
    {
        myTF = transform;
    }

    private void Update()
    {
        if (farther != null)
        {
            myTF.transform.position = farther.position;
        }

        if (rabbit.curAttackEnemy == null || rabbit.curAttackEnemy.BeInvincible || rabbit.curAttackEnemy.isDead || !CameraMgr.self.IsInCameraView(rabbit.curAttackEnemy.myTF.position.z))
        {
            TargetPos = Vector3.forward;
        }
        else
        {
            TargetPos.x = 0;
            TargetPos.y = rabbit.curAttackEnemy.GetShootTarPos().y - myTF.position.y;
            // x is zeroed and the z gap is absolute, so the aim is a pure pitch pointing ahead on
            // either side. For example, y +2 and z 4 pitch up about 26.6 degrees.
            TargetPos.z = Mathf.Abs(rabbit.curAttackEnemy.GetShootTarPos().z - myTF.position.z);
        }
        myTF.localRotation = Quaternion.Slerp(myTF.localRotation, Quaternion.LookRotation(TargetPos), 10.0f * Tool.deltaTime);
    }
}
