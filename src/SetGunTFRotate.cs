/*
 * Turns a character and its gun to match the player's state. Update keeps easing GunTF toward
 * local forward every frame. UpdateRotate is called with whether the player is attacking. During
 * Attack, SpecialAttack or Win, with the player attacking or moving, it faces the body left or
 * right and aims the gun at the auto-attack target. Otherwise it restores the local angles
 * captured in OnEnable and returns false.
 */
using UnityEngine;

/// <summary>
/// 角色角度令随角色变化
/// </summary>
public class SetGunTFRotate : MonoBehaviour
{
    public Transform GunTF;                             //要调整的特殊物体
    public Player playerSelf;                           //玩家控制器

    Transform myTF;                                     //自己的位置

    Vector3 initSelfAngle;                              //初始化自己的角度
    Vector3 initGunAngle;                               //初始化枪的角度
    // Use this for initialization
    void Awake()
    {
        myTF = transform;
    }

    private void OnEnable()
    {
        // Captured on every enable, so the rest pose is whatever the transforms hold at that
        // moment.
        initSelfAngle = myTF.localEulerAngles;
        initGunAngle = GunTF.localEulerAngles;
    }

    private void Update()
    {
        //默认的旋转策略
        GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, Quaternion.LookRotation(Vector3.forward), 10 * Tool.deltaTime);
    }

    //更新兔子状态；
    public bool UpdateRotate(bool beAttack)
    {
        //调整转向状态
        if (beAttack || playerSelf.isMove)
        {
            //只有在三种状态下改变枪械状态
            if (playerSelf.curStateType == Player.StateEnum.Attack || playerSelf.curStateType == Player.StateEnum.SpecialAttack || playerSelf.curStateType == Player.StateEnum.Win)
            {
                // World yaw is set directly: 0 when facing right, 180 when facing left.
                myTF.eulerAngles = new Vector3(0, playerSelf.IsLookRight ? 0 : 180, 0);

                Quaternion targetQuaternion;
                if (beAttack)
                {
                    if (playerSelf.autoAttackEnemy != null && !playerSelf.autoAttackEnemy.BeInvincible && !playerSelf.autoAttackEnemy.isDead)
                    {
                        if (!CameraMgr.self.IsInCameraView(playerSelf.autoAttackEnemy.myTF.position.z))
                        {
                            targetQuaternion = Quaternion.LookRotation(Vector3.forward);
                        }
                        else
                        {
                            var targetV3 = Vector3.zero;
                            targetV3.y = playerSelf.autoAttackEnemy.GetShootTarPos().y - GunTF.position.y;
                            // The aim ignores x and uses the absolute z gap, so it is a pure pitch
                            // in the gun's local frame.
                            targetV3.z = Mathf.Abs(playerSelf.autoAttackEnemy.GetShootTarPos().z - GunTF.position.z);
                            targetQuaternion = Quaternion.LookRotation(targetV3);
                        }
                    }
                    else
                    {
                        targetQuaternion = Quaternion.LookRotation(Vector3.forward);
                    }
                }
                else
                {
                    targetQuaternion = Quaternion.LookRotation(Vector3.forward);
                }

                GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, targetQuaternion, 10 * Tool.deltaTime);
                return true;
            }
        }

        myTF.localEulerAngles = initSelfAngle;
        // Easing back to the rest angle uses half the aiming rate, 5 instead of 10 per unit of
        // Tool.deltaTime.
        GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, Quaternion.Euler(initGunAngle), 5 * Tool.deltaTime);

        return false;
    }

}
