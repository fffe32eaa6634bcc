/*
 * Deals flame damage in pulses around the current player while the parent's attack animation runs.
 * Each time the cooldown runs out, Update rolls a damage value from the player's attack and damage
 * percents. It hits every enemy collider within AttackDistance of the player's body center that is
 * in front and not invincible, then counts FireCd down with Tool.deltaTime. The attack sound
 * repeats while the object is active. The object turns itself off once the parent Biont leaves the
 * Attack state, and OnDisable stops the sound.
 */
using UnityEngine;

public class FireBullet : MonoBehaviour
{
    /// <summary>
    /// 当前攻击力
    /// </summary>
    [System.NonSerialized]
    public int curAttack;

    /// <summary>
    /// 火焰攻击距离
    /// </summary>
    public float AttackDistance;

    /// <summary>
    /// 命中特效
    /// </summary>
    public HurtType CurHurtType;

    /// <summary>
    /// 燃烧持续时间
    /// </summary>
    public float debuffTm;

    /// <summary>
    /// 火焰攻击间隔时间
    /// </summary>
    public float FireCd;

    /// <summary>
    /// 火焰攻击时间CD
    /// </summary>
    bool isReceiveFireAttack;

    /// <summary>
    /// 火焰攻击时间CD
    /// </summary>
    float CurReceiveFireAttackTm;

    /// <summary>
    /// 攻击音效
    /// </summary>
    public AudioClip AttackAudio;
    /// <summary>
    ///  暂时记录这个音频的时长
    /// </summary>
    float tempAudioLength;

    /// <summary>
    /// 自身Biont
    /// </summary>
    Biont MyBiont;


    private void Awake()
    {
        MyBiont = this.GetComponentInParent<Biont>();
    }

    private void OnEnable()
    {
        isReceiveFireAttack = false;

        CurReceiveFireAttackTm = 0;

        tempAudioLength = 0;
    }

    private void Update()
    {    
        if (!isReceiveFireAttack)
        {
            CurReceiveFireAttackTm = FireCd;

            isReceiveFireAttack = true;

            // Example: attack 100 with percents 0.8 and 1.2 rolls 80 to 120 after truncation; the
            // third argument of SetReceiveAttack below is true only for rolls above 100.
            curAttack = (int)Random.Range(Data.self.CurPlayer.curAttackVal * (float)Data.self.PlayerPropertys[Data.self.curPlayerI].MinDamagePercent, Data.self.CurPlayer.curAttackVal * (float)Data.self.PlayerPropertys[Data.self.curPlayerI].MaxDamagePercent);

            Collider[] cols = Physics.OverlapSphere(Data.self.CurPlayer.bodyCenterV3, AttackDistance, Data.self.enemyLayerMask);

            // Each collider is handled on its own, and every hit also adds anger to the player.
            foreach (Collider col in cols)
            {
                Biont bio = col.GetComponent<Biont>();

                if(bio!=null && IsFront(bio.getbodyCenterV3()) && !bio.BeInvincible)
                {
                    bio.SetReceiveAttack(curAttack,Vector3.zero, curAttack > Data.self.CurPlayer.curAttackVal, CurHurtType, debuffTm);

                    Data.self.CurPlayer.SetAddAnger();
                }              
            }
        }

        if (isReceiveFireAttack)
        {
            // The frame that attacks also subtracts its first tick here; once the count reaches
            // zero, the next Update attacks again.
            if (CurReceiveFireAttackTm > 0)
            {
                CurReceiveFireAttackTm -= Tool.deltaTime;
            }
            else
            {
                isReceiveFireAttack = false;
            }
        }

        if (AttackAudio != null)
        {
            PlayAudio();
        }

        if (!MyBiont.curAnimatorStateInfo.IsName("Attack"))
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 在前情况才行
    /// </summary>
    /// <param name="v3"></param>
    /// <returns></returns>
    bool IsFront(Vector3 v3)
    {
        // Front means farther along z in the facing direction; equal z counts as front on both
        // sides.
        if (Data.self.CurPlayer.IsLookRight)
        {
            return v3.z >= Data.self.CurPlayer.bodyCenterV3.z;
        }
        else
        {
            return v3.z <= Data.self.CurPlayer.bodyCenterV3.z;
        }
       
    }


    void PlayAudio()
    {
        // Replays the clip each time a full clip length has counted down, so playback repeats back
        // to back.
        if (tempAudioLength <= 0)
        {
            tempAudioLength = AttackAudio.length;

            SoundEffectMgr.self.SetPlaySpeakAC(AttackAudio);

        }
        else
        {
            tempAudioLength -= Tool.deltaTime;
        }
    }

    private void OnDisable()
    {
        SoundEffectMgr.self.SetStopSpeakAC();
    }
}
