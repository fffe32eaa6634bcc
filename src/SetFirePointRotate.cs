/*
 * Copies farther's position and eases the local rotation toward the current player's
 * autoAttackEnemy. With no player, or no live, targetable enemy in camera view, it eases toward
 * local forward.
 */
using UnityEngine;

/// <summary>
/// 开火点朝向玩家当前自动攻击目标旋转
/// </summary>
public class SetFirePointRotate : MonoBehaviour
{
    public Transform farther;                           //自己的父亲
    Transform myTF;                                     //自己的坐标
    Vector3 TargetPos;
    // Use this for initialization
    void Awake()
    {
        myTF = transform;
    }

    private void Update()
    {
        if(farther != null)
        {
            myTF.transform.position = farther.position;
        }

        if (Data.self.CurPlayer == null || Data.self.CurPlayer.autoAttackEnemy == null || Data.self.CurPlayer.autoAttackEnemy.BeInvincible || Data.self.CurPlayer.autoAttackEnemy.isDead || !CameraMgr.self.IsInCameraView(Data.self.CurPlayer.autoAttackEnemy.myTF.position.z))
        {
            TargetPos = Vector3.forward;
        }
        else
        {
            TargetPos.x = 0;
            TargetPos.y = Data.self.CurPlayer.autoAttackEnemy.GetShootTarPos().y - myTF.position.y;
            TargetPos.z = Mathf.Abs(Data.self.CurPlayer.autoAttackEnemy.GetShootTarPos().z - myTF.position.z);
        }
        // The Slerp fraction is 10 × Tool.deltaTime. At 0.02 it closes a fifth of the remaining
        // angle per frame, and at 0.1 or more it snaps to the target.
        myTF.localRotation = Quaternion.Slerp(myTF.localRotation, Quaternion.LookRotation(TargetPos), 10.0f * Tool.deltaTime);
    }
}
