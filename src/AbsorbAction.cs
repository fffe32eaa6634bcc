/*
 * Briefly pulls the player to a point and damages them while they are held there. OnEnable leaves
 * the box collider open for 0.1 seconds. If the player layer enters in that time, the player
 * starts a boss skill move toward absorbPoint. Update then deals curAttack once per
 * damageIntervalTime and plays a hurt sound once per damageACIntervalTime. When the object is
 * disabled outside pool pre-spawn, a player still in the boss move takes one last hit of hurtType,
 * and the move is ended.
 */
using UnityEngine;

public class AbsorbAction : MonoBehaviour
{
    [CNName("伤害间隔时间")]
    public float damageIntervalTime;
    [CNName("伤害音效间隔时间")]
    public float damageACIntervalTime = 1f;
    public Transform absorbPoint;
    public HurtType hurtType;

    public int baseAttack = 30;
    public int attackAddWithLevel = 5;

    BoxCollider myBoxCollider;
    Enemy enemyParent;
    bool beDamagePause;
    int curAttack;

    bool beAbsorbRole;
    float curAttackACTM;

    void Awake()
    {
        enemyParent = GetComponentInParent<Enemy>();
        myBoxCollider = GetComponent<BoxCollider>();
    }

    void OnEnable()
    {
        // Starting paused keeps Update from dealing damage before a player has entered. Only
        // OnTriggerEnter clears this flag.
        beDamagePause = true;
        myBoxCollider.enabled = true;
        beAbsorbRole = false;

        // The catch window lasts 0.1 seconds. A player who arrives after the collider closes is
        // never absorbed by this activation.
        Tool.SetCoroutine(this, () =>
        {
            myBoxCollider.enabled = false;
        }, 0.1f);

        // Damage scales with chapter level. With the defaults at chapter level 3, curAttack is 30
        // + 5 * 3 = 45.
        curAttack = baseAttack + attackAddWithLevel * Data.self.GetChapterLv();
    }

    private void OnDisable()
    {
        // No final hit or move reset happens while the pool is pre-spawning, or when there is no
        // pool.
        if ((Data.self.objectPool == null) || Data.self.objectPool.isPreSpawn)
            return;
        if (Data.self.CurPlayer.BeBossSkillMove())
            Data.self.CurPlayer.SetReceiveAttack(curAttack, Vector3.zero, false, hurtType, 0);
        Data.self.CurPlayer.EndBossSkillMove();
    }

    void Update()
    {
        if (!beAbsorbRole)
            return;
        if (!beDamagePause)
        {
            // Update pauses damage and a delayed callback reopens it, so hits land at most once
            // per damageIntervalTime.
            beDamagePause = true;
            Data.self.CurPlayer.SetReceiveAttack(curAttack, Vector3.zero, false, HurtType.Red, 0f);
            Tool.SetCoroutine(this, () =>
            {
                beDamagePause = false;
            }, damageIntervalTime);
        }

        // OnTriggerEnter sets this timer to 0, so the hurt sound plays on the first absorbed
        // frame. After that it repeats every damageACIntervalTime.
        curAttackACTM -= Time.deltaTime;
        if (curAttackACTM < 0f)
        {
            curAttackACTM = damageACIntervalTime;
            // While a sheep object is present, its Player component's hurt clip is played instead
            // of the player's own.
            SoundEffectMgr.self.SetPlayEffectAC(Data.self.CurPlayer.sheepObj ? Data.self.CurPlayer.sheepObj.GetComponent<Player>().hurtAC : Data.self.CurPlayer.hurtAC);
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            Data.self.CurPlayer.StartBossSkillMove(absorbPoint);
            beDamagePause = false;
            beAbsorbRole = true;
            curAttackACTM = 0f;
        }
    }

}
