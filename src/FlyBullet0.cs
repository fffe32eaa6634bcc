/*
 * Moves a bullet forward each frame with acceleration and resolves hits in one of three ways by
 * owner type. Player and Car bullets track the player's auto-attack target and hit on z proximity
 * or IsFront. SupportPlane bullets test z and y against the target's capsule radius, and other
 * bullets raycast ahead by this frame's travel against curLayMask. A hit applies damage, spawns
 * destroyEffectObj and hands the object back to Pool. A bullet also goes back to Pool once its
 * lifetime passes, it leaves the camera's view in z, or the game stops running.
 */
using UnityEngine;

public class FlyBullet0 : FlyBullet
{
    protected override void Update()
    {
        if (curAutoDestroyDelayTime <= Tool.time || (!CameraMgr.self.IsInCameraView(myTF.position.z)) || !Data.self.beGameRunning)
        {
            Pool.SetRecycleOrDestroy(gameObject);
        }

        if (selfType == SelfType.Player || selfType == SelfType.Car)
        {
            HitTargetBiont = Data.self.CurPlayer.autoAttackEnemy;

            if (HitTargetBiont != null)
            {
                // The tolerance is the distance this frame's move covers, so a bullet within one
                // step of the target counts as arriving.
                if (Mathf.Abs( myTF.position.z + 5f - HitTargetBiont.GetShootTarPos().z) <= curMoveSpeed * Tool.deltaTime || IsFront())
                {
                    // Damage needs a live, vulnerable target inside the camera; otherwise the
                    // bullet may fly on.
                    if (!HitTargetBiont.isDead && !HitTargetBiont.BeInvincible && HitTargetBiont.GetBeInCamera())
                    {
                        Data.self.CurPlayer.SetAddAnger();

                        HitTargetBiont.SetReceiveAttack(curAttack,Vector3.zero, isCirticl,HurtType.Red);

                        Vector3 hurtPos = HitTargetBiont.GetShootTarPos();

                        if (destroyEffectObj)
                        {
                            Data.self.objectPool.SetSpawn(destroyEffectObj, hurtPos);
                        }

                        gameObject.SetActive(false);

                        Pool.SetRecycleOrDestroy(gameObject);

                        return;
                    } 

                   else  if (Data.self.CurPlayer.autoAttackEnemy.BeInvincible)
                    {
                        // Invincible targets with either of these two components still absorb the
                        // bullet: anger and the effect are applied, but no damage.
                        if (Data.self.CurPlayer.autoAttackEnemy.GetComponent<EnemyDashRoar>() != null || Data.self.CurPlayer.autoAttackEnemy.GetComponent<BossFly>() != null)
                        {                
                            Data.self.CurPlayer.SetAddAnger();
                         
                            if (destroyEffectObj)
                            {
                                Data.self.objectPool.SetSpawn(destroyEffectObj, Data.self.CurPlayer.autoAttackEnemy.GetShootTarPos());
                            }

                            gameObject.SetActive(false);

                            Pool.SetRecycleOrDestroy(gameObject);                                                 
                        }
                    }
                }
            }

        }
        else if (selfType == SelfType.SupportPlane)
        {
            // HitTargetBiont is not refreshed on this path, so it keeps whatever target was set
            // before.
            if (HitTargetBiont != null)
            {
                if (Mathf.Abs(myTF.position.z + 3f - HitTargetBiont.GetShootTarPos().z) <= HitTargetBiont.GetCapsuleCollider().radius)
                {
                    if (Mathf.Abs(myTF.position.y - HitTargetBiont.GetShootTarPos().y) <= HitTargetBiont.GetCapsuleCollider().radius)
                    {
                        if (!HitTargetBiont.isDead && !HitTargetBiont.BeInvincible)
                        {
                            HitTargetBiont.SetReceiveAttack(curAttack, Vector3.zero, isCirticl,HurtType.Red);

                            Vector3 hurtPos = HitTargetBiont.GetShootTarPos();

                            if (destroyEffectObj)
                            {
                                Data.self.objectPool.SetSpawn(destroyEffectObj, hurtPos);
                            }

                            gameObject.SetActive(false);

                            Pool.SetRecycleOrDestroy(gameObject);

                            return;
                        }
                    }              
                }
            }
        }

        else if (Physics.Raycast(myTF.position, myTF.forward, out Hit, curMoveSpeed*Tool.deltaTime, curLayMask))
        {
            HitBiont = Hit.transform.gameObject.GetComponent<Biont>();

            if (HitBiont != null)
            {
                HitBiont.SetReceiveAttack(curAttack, Vector3.zero, isCirticl,HurtType.Red);
            }

            if (destroyEffectObj)
            {
                Data.self.objectPool.SetSpawn(destroyEffectObj, myTF.position);
            }

            Pool.SetRecycleOrDestroy(gameObject);
        }

        transform.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);

        // Example: speed 10, acceleration 5 and a frame of 0.02 move the bullet 0.2 units and
        // raise the speed to 10.1.
        curMoveSpeed = curMoveSpeed + Tool.deltaTime * acceleration;
    }
}
