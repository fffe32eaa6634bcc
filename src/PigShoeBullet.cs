/*
 * Boss projectile with three types. Garbage and egg arc toward the player position captured at
 * enable: y tweens up then down, and z moves linearly over MoveTm. They are recycled on hitting
 * the scene, or on hitting the player or rabbit layer, which also damages the Biont there. Gas
 * stays for exitTime seconds. It damages a player or rabbit 0.6 s after they enter, then again
 * every hurtInterval while a player-layer collider stays. Damage grows with chapter level, and the
 * current player takes half.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class PigShoeBullet : MonoBehaviour {
	
    public enum BulletType
    {
		毒气,
		垃圾,
		蛋,
    }
	public BulletType type;

	Transform target;

    public GameObject DeadEffect;
    public AudioClip DeadAudioClip;

	public AudioClip bornAudioClip;

	float DistanceToTarget;

	bool isMove = false;
	
	float tempSpeed;

	public float MoveSpeed;

	public int baseDamage;
	public int addDamage;
	int curDamage;
	public float hurtInterval = 0;
	// One tick timer for each collider inside, so each target is hurt on its own interval.
	Dictionary<Collider, float> hurtTime = new Dictionary<Collider, float>();
	public float exitTime = 2;
	public int shootAngle;
	public float MoveDistanceY;
	public float MoveTm;
	


	public Vector3 fixPos;


    public HurtType hurtType = HurtType.NON;

    Vector3 targetPos;

    void OnEnable()
    {
        target = Data.self.CurPlayer.transform;
        // Stops tweens left over from an earlier pooled use before new ones start.
        transform.DOKill();

        tempSpeed = MoveSpeed;
        // Snaps local x to the target's x, so the arc only has to cover y and z.
        Tool.SetLocalPositionX(transform, target.position.x);

        // For example, baseDamage 20, addDamage 5 and chapter level 2 give 30.
        curDamage = baseDamage + Data.self.GetChapterLv() * addDamage;
		if (bornAudioClip)
		{
			SoundEffectMgr.self.SetPlayEffectAC (bornAudioClip);
		}

		// OnDisable clears isMove, so each fresh activation passes this check.
		if(isMove)
            return;

		if(type == BulletType.垃圾||type == BulletType.蛋)
		{
			targetPos = target.position;
			isMove = true;
			// The up and down legs split MoveTm in proportion to their lengths. From y 10 with
			// MoveDistanceY 5 toward y 0, the path is 5 up and 15 down; with MoveTm 2 that gives
			// secUp 0.5 and secDown 1.5.
			float secUp = MoveTm * (MoveDistanceY / (transform.position.y + 2 * MoveDistanceY - targetPos.y));
			float secDown = MoveTm * (MoveDistanceY + transform.position.y -targetPos.y) / (transform.position.y + 2 * MoveDistanceY - targetPos.y);

			this.transform.DOMoveY (transform.position.y + MoveDistanceY, secUp,false).SetEase(Ease.OutQuad).OnComplete (()=> {

				this.transform.DOMoveY (targetPos.y, secDown,false).SetEase(Ease.InQuad);
			});

			// z runs over the full MoveTm, so the bullet reaches the target's z as the down leg
			// ends.
			this.transform.DOMoveZ (targetPos.z, MoveTm,false);
		}
		else if(type == BulletType.毒气)
		{
			StartCoroutine (ShootGas());
		}
	}
    public void SetTarget(Transform tar)
    {
        target = tar;
    }

    void FixedUpdate()
    {
		if(type == BulletType.垃圾||type == BulletType.蛋)
		{
			transform.LookAt(targetPos);
		}
	}

	/// <summary>
	/// Homes toward a point with a pitch that fades as it closes in. With shootAngle 40 at half the
	/// starting distance, it pitches by 20°, clamped to ±42. Each step moves no farther than the
	/// live distance to the target, and the loop stops within 0.5 units.
	/// </summary>
	IEnumerator ShootGarbage()
	{
		Vector3 targetPos = target.position;
		DistanceToTarget = Vector3.Distance(this.transform.position + fixPos, targetPos);
		while (isMove) 
		{
			transform.LookAt(targetPos);
			float angle = Mathf.Min(1, Vector3.Distance(this.transform.position + fixPos, targetPos) / DistanceToTarget) * this.shootAngle;
			
			transform.rotation *= Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0, 0);

			float currentDist = Vector3.Distance(this.transform.position + fixPos, target.position);
			if(currentDist < 0.5f)
			{
				isMove = false;
			}

			transform.Translate(Vector3.forward * Mathf.Min(tempSpeed * Time.deltaTime, currentDist));
		
			yield return null;
		}	
	}
	IEnumerator ShootGas()//发射气体
	{
		// Gas lives exitTime seconds, then returns to the pool.
		yield return new WaitForSeconds(exitTime);
		Pool.SetRecycleOrDestroy(this.gameObject);
	}
	void OnTriggerEnter(Collider other)
	{
        if(type == BulletType.垃圾||type == BulletType.蛋)
		{
            if (other.gameObject.layer == Data.self.sceneLayer)
            {
                //创建特效
                if (DeadEffect != null)
                {
                    Data.self.objectPool.SetSpawn(DeadEffect, this.transform.position, Quaternion.identity, null, true);
                }
                Pool.SetRecycleOrDestroy(this.gameObject);

                if (DeadAudioClip)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
                }

            }

            // A collider is tested against the scene layer and the player layers separately; only
            // one of the two can match a given layer.
            if (other.gameObject.layer == Data.self.playerLayer || other.gameObject.layer == Data.self.RabbitLayer)
            {
                Biont bt = other.GetComponent<Biont>();
                if (bt != null)
                {
                    bt.SetReceiveAttack(curDamage, Vector3.zero, false, hurtType, 0);
                }

                //创建特效
                if (DeadEffect != null)
                {
                    Data.self.objectPool.SetSpawn(DeadEffect, this.transform.position, Quaternion.identity, null, true);
                }

                if (DeadAudioClip)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
                }

                Pool.SetRecycleOrDestroy(this.gameObject);
            }

        }
		else if(type == BulletType.毒气)
		{
            if (other.gameObject.layer == Data.self.playerLayer || other.gameObject.layer == Data.self.RabbitLayer)
            {
                // Starts this collider's interval timer from zero, so OnTriggerStay waits a full
                // hurtInterval.
                this.hurtTime[other] = 0;
                Biont bt = other.GetComponent<Biont>();
                if (bt != null)
                {
                    // The current player takes half damage by integer division, so 31 becomes 15.
                    if (other.gameObject == Data.self.CurPlayer.gameObject)
                    {
                        Tool.SetCoroutine(this, () =>
                        {
                            bt.SetReceiveAttack(curDamage / 2, Vector3.zero, false, hurtType, 0);
                        }, 0.6f);
                    }
                    else
                    {
                        Tool.SetCoroutine(this, () =>
                        {
                            bt.SetReceiveAttack(curDamage, Vector3.zero, false, hurtType, 0);
                        }, 0.6f);
                    }

                }
            }
		}

    }
	/// <summary>
	/// Runs for every bullet type and only for the player layer. A collider with no entry reads as
	/// 0. With hurtInterval 1, time builds up each step until it reaches 1, then a hit lands and
	/// the timer resets. At the default of 0, a hit lands on every step.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.layer ==Data.self.playerLayer)
		{
			hurtTime.TryGetValue(other, out float time);
			if(time<hurtInterval)
			{
				hurtTime[other] = time+Tool.deltaTime;
			}
			else
			{
				this.hurtTime[other] = 0;
				Biont bt = other.GetComponent<Biont>();
				if (bt != null)
				{
					if(other.gameObject == Data.self.CurPlayer.gameObject)
					{
						bt.SetReceiveAttack (curDamage/2, Vector3.zero, false, HurtType.NON, 0);
					}
					else
					{
						bt.SetReceiveAttack (curDamage, Vector3.zero, false, HurtType.NON, 0);
					}
				}
				
			}
		}
	}
	void OnTriggerExit(Collider other)
	{
        // Only gas removes the timer entry; other types keep theirs.
        if (other.gameObject.layer == Data.self.playerLayer && type == BulletType.毒气)
		{
			this.hurtTime.Remove(other);
		}
	}
		
	void OnDisable()
	{
		// Clears the flight flag and stops tweens, so a pooled reuse starts a fresh arc.
		isMove = false;
        transform.DOKill();
	}
}
