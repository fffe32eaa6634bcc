/*
 * Damage zone for the rhino enemy's skill 1. On enable it scales damage by chapter level and plays
 * its spawn sound. A player or rabbit collider that enters gets one queued hit, and while it stays
 * inside, its own timer deals a further hit every hurtInterval. The current player takes half
 * damage and rabbits take the full amount.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 犀牛型奇怪
/// 召唤兔兔的攻击1
/// </summary>
public class XiChenQiAttack1 : MonoBehaviour
{
    private Transform target;

    /// <summary>
    /// 产生的时候伴随的声音
    /// </summary>
    public AudioClip bornAudioClip;
    private int curDamage;
    //单次伤害
    public int baseDamage;
    public int addDamage;
    /// <summary>
    /// 单次伤害的间隔时间
    /// </summary>
    public float hurtInterval;
    // One tick timer for each collider inside, so each target is hurt on its own interval.
    private Dictionary<Collider, float> hurtTime = new Dictionary<Collider, float>();
    public HurtType hurtType;


    private void OnEnable()
    {
        target = Data.self.CurPlayer.transform;

        // Damage grows linearly with chapter level. For example, base 10 and add 5 at level 3
        // gives 25, so the player takes 12 after integer halving.
        curDamage = baseDamage + Data.self.GetChapterLv() * addDamage;

        if (bornAudioClip)
        {
            SoundEffectMgr.self.SetPlayEffectAC(bornAudioClip);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer || 
            other.gameObject.layer == Data.self.RabbitLayer)
        {
            // The timer is zeroed on entry, so the first repeat hit comes a full interval later.
            hurtTime[other] = 0;
            Biont bt = other.GetComponent<Biont>();
            if (bt != null)
            {
                if (other.gameObject == Data.self.CurPlayer.gameObject)
                {
                    // The entry hit is queued through Tool.SetCoroutine with 0.4 and uses the
                    // configured hurtType, while repeat hits in OnTriggerStay use HurtType.NON.
                    Tool.SetCoroutine(this, delegate ()
                    {
                        bt.SetReceiveAttack(curDamage / 2, Vector3.zero, false, hurtType);
                    }, 0.4f);
                }
                else
                {
                    Tool.SetCoroutine(this, delegate ()
                    {
                        bt.SetReceiveAttack(curDamage, Vector3.zero, false, hurtType);
                    }, 0.4f);
                }
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer ||
            other.gameObject.layer == Data.self.RabbitLayer)
        {
            // A collider with no entry reads as 0, so one missed by OnTriggerEnter starts a fresh
            // timer. Example: with interval 1 and 0.25 per step the timer goes 0.25, 0.5, 0.75,
            // 1.0, and the fifth step sees 1.0, hits and resets.
            hurtTime.TryGetValue(other, out float time);
            if(time < hurtInterval)
            {
                hurtTime[other] = time + Tool.deltaTime;
            }
            else
            {
                hurtTime[other] = 0;
                Biont bt = other.GetComponent<Biont>();
                if (bt != null)
                {
                    if (other.gameObject == Data.self.CurPlayer.gameObject)
                    {
                        bt.SetReceiveAttack(curDamage/2, Vector3.zero, false, HurtType.NON);
                    }
                    else
                    {
                        bt.SetReceiveAttack(curDamage, Vector3.zero, false, HurtType.NON);
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer ||
            other.gameObject.layer == Data.self.RabbitLayer)
        {
            // Leaving drops that collider's timer so re-entry does not inherit partial progress.
            hurtTime.Remove(other);
        }
    }
}
