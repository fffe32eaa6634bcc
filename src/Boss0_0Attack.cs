/*
 * Each time the object is enabled, it makes one instant melee hit. It shows the knife-light
 * transforms and finds colliders on the player layer mask within AttackDistance of where the
 * object stands. It damages each Biont found with an amount that grows with chapter level and
 * spawns the hit effects on it. It can then shake the camera and play a voice clip.
 */
using UnityEngine;

public class Boss0_0Attack : MonoBehaviour {
    /// <summary>
    /// 攻击距离
    /// </summary>
    public float AttackDistance;
    /// <summary>
    /// 刀光表现
    /// </summary>
    public Transform[] KnifeLightTFs;
    /// <summary>
    /// 攻击敌人特效
    /// </summary>
    public GameObject[] attackEnemyEffectObjs;
    /// <summary>
    /// 攻击敌人语音
    /// </summary>
    public AudioClip attackSpeakACs;
    /// <summary>
    /// 伤害
    /// </summary>
    public int Damage;//初始碰撞掉血
    public int DamageAddWithLevel;

    public HurtType hurtType = HurtType.NON;
    [KV.VisibilityWithEnum("hurtType", true, (int)HurtType.Debuff)]
    public float DebuffTm;

    public bool IsShackScreen = false;

    int CurDamage;//掉血

    Vector3 RevisedAttackPoint;

    void OnEnable()
    {
        // The sphere is centred on the position captured at enable, so moving the object
        // afterwards does not move the hit.
        RevisedAttackPoint = transform.position;

        // Damage scales linearly with chapter level; for example Damage 10, DamageAddWithLevel 2
        // and chapter level 3 give 16.
        CurDamage = Damage + DamageAddWithLevel * Data.self.GetChapterLv();

        SetAttackToEnemy();
    }
    /// <summary>
    /// 当前的攻击方式为直接攻击目标对象
    /// </summary>
    void SetAttackToEnemy()
    {
        for (int i = 0; i < KnifeLightTFs.Length; i++)
        {
            KnifeLightTFs[i].gameObject.SetActive(true);
        }

        // Colliders without a Biont are skipped. Each collider that has one gets its own hit and
        // its own set of effects.
        Collider[] targets = Physics.OverlapSphere(RevisedAttackPoint, AttackDistance, (int)Data.self.playerLayerMask);
        foreach (Collider ele in targets)
        {
            Biont bt = ele.GetComponent<Biont>();
            if (bt != null)
            {
                bt.SetReceiveAttack(CurDamage, Vector3.zero, false, hurtType, DebuffTm);
                for (int i = 0; i < attackEnemyEffectObjs.Length; i++)
                {
                    Data.self.objectPool.SetSpawn(attackEnemyEffectObjs[i], bt.myTF.position, Quaternion.identity, null, true);
                }
            }
        }

        // The shake and the voice play once per attack, whether or not anything was hit.
        if (IsShackScreen)
            CameraMgr.self.shakeScreen(ShakeType.shakeType1);

        if (attackSpeakACs != null)
            SoundEffectMgr.self.SetPlayEffectAC(attackSpeakACs);
    }
   
}
