/*
 * Flies a bullet along a sine wave in y as it advances in z, following the player's x. Hits are
 * resolved against the player's auto-attack target, by raycast, or on trigger entry. OnEnable
 * records the launch height and resets the speed. Update checks the lifetime, tests for a hit,
 * then, while the frame has time, steps toward the next curve point from GetPos and orients the
 * bullet with fixAngle. SetTriggerOperate carries out a hit's sound, effects and return to Pool.
 */
using UnityEngine;

public class FlyBullet1 : FlyBullet
{
    public bool isPositive =  true;

    public float moveSpeedY;

    public float accelerationY;

    public float maxDisY;

    /// <summary>
    /// Launch height; the wave in GetPos oscillates around this value plus d.
    /// </summary>
    private float originY;

    [CNName("振幅",false)]
    public float a;

    [CNName("周期", false)]
    public float b;

    [CNName("x开始比0拖后的弧度值", false)]
    public float c;

    [CNName("Y轴偏移", false)]
    public float d;

    [CNName("显示路径", false)]
    public bool showLine;

    /// <summary>
    /// 判断是否要改变朝向
    /// </summary>
    [CNName("是否改变朝向",false)]
    public bool isLookAt;

    protected override void OnEnable()
    {
        base.OnEnable();
        originY = transform.position.y;
        curMoveSpeed = moveSpeed;
    }

    protected override void Update()
    {
        // Lifetime applies only when isAutoDestroy is set.
        if (isAutoDestroy && curAutoDestroyDelayTime <= Tool.time)
        {
            Pool.SetRecycleOrDestroy(gameObject);
        }

        if (selfType == SelfType.Player || selfType == SelfType.Car)
        {
            if (selfType == SelfType.Player || selfType == SelfType.Car)
            {
                HitTargetBiont = Data.self.CurPlayer.autoAttackEnemy;
            }
               

            if (HitTargetBiont != null)
            {
                // && binds tighter than ||, so a hit means both axes within the capsule radius, or
                // IsFront alone.
                if (Mathf.Abs(myTF.position.z - HitTargetBiont.bodyCenterV3.z) <= HitTargetBiont.GetCapsuleCollider().radius && (Mathf.Abs(myTF.position.y - HitTargetBiont.bodyCenterV3.y) <= HitTargetBiont.GetCapsuleCollider().radius) || IsFront())
                {
                    if (!HitTargetBiont.isDead)
                    {
                        if (!HitTargetBiont.BeInvincible)
                        {
                            HitTargetBiont.SetReceiveAttack(curAttack, Vector3.zero, isCirticl,HurtType.Red);

                            Vector3 hurtPos = Vector3.zero;

                            // Car bullets deal damage but add no anger.
                            if (selfType == SelfType.Player)
                            {
                                Data.self.CurPlayer.SetAddAnger();
                            }
                         
                            hurtPos = HitTargetBiont.GetShootTarPos();                          
                            SetTriggerOperate(hurtPos);
                        }                
                    }                
                }
            }



        }
        else if (Physics.Raycast(myTF.position, myTF.forward, out Hit, curMoveSpeed * Tool.deltaTime, curLayMask))
        {
            HitBiont = Hit.transform.gameObject.GetComponent<Biont>();

            if (HitBiont != null)
            {
                HitBiont.SetReceiveAttack(curAttack, Vector3.zero, isCirticl, HurtType.Red);
            }


            SetTriggerOperate(myTF.position);

        }

        // No movement happens while the frame has no scaled time, such as when the time scale is
        // zero.
        if (Time.deltaTime != 0)
        {
            // Vector3.Slerp treats both positions as vectors from the world origin and goes
            // halfway between them, so each frame covers roughly half the computed step.
            Vector3 ev = Vector3.Slerp(transform.position, GetPos(), 0.5f);

            fixAngle(ev);

            transform.position = ev;

            if (showLine)
            {
                Debug.DrawLine(transform.position, GetPos(), Color.green, 10);
            }
           
        }    
    }

    void fixAngle(Vector3 pos)
    {
        if (isLookAt)
        {
            transform.LookAt(pos);
        }
        else if (transform.localRotation.eulerAngles != Vector3.zero)
        {
            // Without isLookAt, any tilt is snapped to face plus or minus z by the sign of
            // forward.z.
            if (transform.forward.z < 0)
            {
                transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
            else
            {
                transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
            }
        }
    }

    Vector3 GetPos()
    {
        Vector3 moveV3 = new Vector3();

        // Speed is not changed here; acceleration only adds a constant to each step.
        moveV3.z = transform.position.z + (curMoveSpeed + acceleration) * transform.forward.z * Time.deltaTime;

        // Example: a 1, b 1, c 0, d 0 and launch height 2 give y 2 at z 0; with isPositive false
        // the phase adds π/2, giving 3.
        moveV3.y = a * Mathf.Sin(b*(moveV3.z) + c + (isPositive ? 0 : Mathf.PI / (b*2) )) + this.originY+d;

        // x follows the player's x every frame.
        moveV3.x = Data.self.CurPlayer.myTF.position.x;

        return moveV3;
    }


    /// <summary>
    /// 碰撞触发参数
    /// </summary>
    /// <param name="pos"></param>
    protected void SetTriggerOperate(Vector3 pos)
    {
        if (hitBiontAC != null)
        {
            SoundEffectMgr.self.SetPlayEffectAC(hitBiontAC);
        }

        if (hitBiontEffectObj != null)
        {
            Data.self.objectPool.SetSpawn(hitBiontEffectObj, pos);
        }


        if (destroyEffectObj != null)
        {
            Data.self.objectPool.SetSpawn(destroyEffectObj, myTF.position);
        }

        Pool.SetRecycleOrDestroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Enemy bullets and colliders outside the enemy layer are ignored.
        if (selfType == SelfType.Enemy)
        {
            return;
        }

        if (other.gameObject.layer != Data.self.enemyLayer)
        {
            return;
        }

        Biont hurtBiont = other.gameObject.GetComponent<Biont>();

        if (hurtBiont == null || hurtBiont.isDead)
        {
            return;
        }

        hurtBiont.SetReceiveAttack(curAttack, Vector3.zero, isCirticl, HurtType.Red);

        // The bullet is only deactivated here; the effect appears only if the target is still
        // alive, vulnerable and inside the camera after the hit.
        gameObject.SetActive(false);

        if (hurtBiont != null && !hurtBiont.isDead && !hurtBiont.BeInvincible && hurtBiont.GetBeInCamera())
        {
            Vector3 hurtPos = hurtBiont.GetShootTarPos();

            if (destroyEffectObj)
            {
                Data.self.objectPool.SetSpawn(destroyEffectObj, hurtPos);
            }
        }
    }   


}
