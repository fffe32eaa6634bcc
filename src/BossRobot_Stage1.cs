/*
 * Runs the flying robot boss of the first stage. On enable it becomes invincible, finds this
 * chapter's HP-per-bar for its bossType, places the camera, shows the HP bar and sets the material
 * variant. Damage subtracts HP and spawns floating numbers. At zero HP it attaches a death camera
 * and locks input, and setDead starts a timed chain of death effects. StartDead spawns the
 * next-stage object in its place. GetAttackI alternates the base attack 0 with special attacks
 * taken in turn.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 平原一关Boss灰太狼：飞行boss
/// </summary>
public class BossRobot_Stage1 : Enemy
{
    public BossType bossType;
    public Transform BossCamera;
    public float CameraSetDeepth;
    public float CameraSetWide;
    public float CameraSetHeigh;
    public Animator huiTaiLangAnimator;
    /// <summary>
    /// HP one bar represents, copied from the first BossHpConfigues entry of the selected chapter
    /// whose bossType matches.
    /// </summary>
    int CurChapterBossHpOfOne;
    public AttackConfig[] attackConfigs;
    [System.NonSerialized]
    public int curAttackTimes;
    public float loopAttackInterval;
    public Transform nextStageTF;
    public GameObject deadCamera;
    public SetChangeMaterial[] setChangeMaterials;
    /// <summary>
    /// Next special attack index; it cycles through 1 to attacks.Length - 1 and never returns to 0.
    /// </summary>
    int specialAttackIndex;
    public float HurtNumY = 2f;
    public float HurtNumZ = 2f;

    protected override void SubOnEnable()
    {
        BeInvincible = true;
        Data.self.curAttackBossNum++;
        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }
        // Warns when the HP would need 98 or more bars; for example curHp 10000 with 100 per bar
        // gives 100 and logs.
        if (curHp / CurChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }
        curAttackTimes = 0;
        curAttackI = 0;
        // The depth argument is the camera's Z minus the player's Z minus 13, so the camera keeps
        // that gap from the player.
        CameraMgr.self.SetCameraMove(false, CameraSetDeepth, CameraSetHeigh, CameraMgr.self.myTF.position.z - Data.self.CurPlayer.myTF.position.z - 13f, 0.5f);
        if (!Data.self.isDirectStart)
        {
            GamePanel.self.showBossHp(this, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.机甲灰太狼);
        }
        specialAttackIndex = 1;

        for (int i = 0; i < setChangeMaterials.Length; i++)
        {
            // Material type 1 is used when the save holds entry 24, otherwise type 0.
            setChangeMaterials[i].SetType(!GameDataSave.BeHas(24) ? 0 : 1);
        }
    }

    /// <summary>
    /// Turns on the boss intro camera and the ComeShow animation, and disables the buttons and
    /// player control for the intro.
    /// </summary>
    public override void SetComeState()
    {
        BossCamera.gameObject.SetActive(true);
        Data.self.BeBossComeCamera = true;
        myAnimator.Play("ComeShow", -1, 0f);
        myAnimator.SetInteger("StateI", 12);
        myAnimator.SetBool("BeComeShow", true);
        curStateType = StateEnum.Enter;
        huiTaiLangAnimator.Play("Idle");
        Data.self.beBtnDisable = true;
        Data.self.CurPlayer.IsDisControl = true;
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        // Hits are ignored once HP is gone, when the damage is zero or less, or while invincible.
        if (curHp <= 0 || attack <= 0 || BeInvincible) return;
        curHp -= attack;
        // Damage of 9999 or more shows no number. Otherwise the number gets a whole-number Y
        // jitter of -2 to 1 from the int Random.Range, and a Z jitter within ±HurtNumZ.
        if (attack < 9999)
        {
            Vector3 pos = new Vector3(bodyCenterV3.x, bodyCenterV3.y + HurtNumY + UnityEngine.Random.Range(-2, 2), bodyCenterV3.z + UnityEngine.Random.Range(-HurtNumZ, HurtNumZ));
            if (!Data.self.isDirectStart)
            {
                if (isCrit)
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, pos).GetComponent<UINumber>().SetImaNum(attack);
                }
                else
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, pos).GetComponent<UINumber>().SetImaNum(attack);
                }
            }
        }
        // On the killing hit the boss goes idle and the rider turns angry. The pooled death camera
        // is parented to the main camera at local zero, and input stays locked through the death
        // sequence.
        if (curHp <= 0)
        {
            SetState(StateEnum.Idle);
            huiTaiLangAnimator.Play("Angry");
            setDead();
            GameObject obj = Data.self.objectPool.SetSpawn(deadCamera, Vector3.zero);
            obj.transform.SetParent(CameraMgr.self.thisCamera.transform, false);
            obj.transform.localPosition = Vector3.zero;
            Data.self.CurPlayer.IsDisControl = true;
            Data.self.beBtnDisable = true;
        }
    }

    protected override void setDead()
    {
        // The isDead guard keeps repeated kills from scheduling the death chain twice.
        if (isDead) return;
        isDead = true;
        Tool.SetCoroutine(this, delegate
        {
            SetState(StateEnum.Dead);
            StartCoroutine(ShowDeadEffect());
        }, 1f);
    }

    /// <summary>
    /// Each entry waits its EffectCD before spawning, so even the first effect is delayed; effects
    /// without a point spawn at the body centre.
    /// </summary>
    IEnumerator ShowDeadEffect()
    {
        for (int i = 0; i < _Dead.Length; i++)
        {
            yield return new WaitForSeconds(_Dead[i].EffectCD);
            Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF != null ? _Dead[i].effectPointTF.position : bodyCenterV3);
            if (_Dead[i].effectAC != null) SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
            if (_Dead[i].isShakeCamera) CameraMgr.self.shakeScreen(ShakeType.shakeType1);
        }
    }

    /// <summary>
    /// Spawns the next-stage prefab at the current position and initialises it if it carries an
    /// Enemy, then releases this boss from the counters and lists and hides it.
    /// </summary>
    protected override IEnumerator StartDead()
    {
        if (nextStageTF)
        {
            GameObject enemy = Data.self.objectPool.SetSpawn(nextStageTF.gameObject, myTF.position);
            if (enemy.GetComponent<Enemy>())
            {
                enemy.GetComponent<Enemy>().SpawnInit(false);
            }
        }
        Data.self.curAttackBossNum--;
        Data.self.curGroundEnemyBionts.Remove(this);
        gameObject.SetActive(false);
        yield return null;
    }

    protected override void SubUpdate()
    {

    }

    /// <summary>
    /// Once the current attack has used its repeats, a special attack goes back to 0, and 0 moves
    /// on to the next special index. With attacks.Length 3 the order from enable is 0, 2, 0, 1, 0,
    /// 2. An index past attackConfigs falls back to 0 with loopAttackInterval. Until the repeats
    /// run out, the gap is the config's repeatInternal.
    /// </summary>
    public override void GetAttackI()
    {
        if (curAttackTimes >= attackConfigs[curAttackI].repeatTimes)
        {
            if (curAttackI > 0)
            {
                curAttackI = 0;
            }
            else
            {
                specialAttackIndex++;
                if (specialAttackIndex >= attacks.Length) specialAttackIndex = 1;
                curAttackI = specialAttackIndex;
            }
            curAttackTimes = 0;
            if (curAttackI >= attackConfigs.Length)
            {
                curAttackI = 0;
                attackCD = loopAttackInterval;
            }
            else
            {
                attackCD = attacks[curAttackI].skillCd;
            }
        }
        else
        {
            attackCD = attackConfigs[curAttackI].repeatInternal;
        }
    }

    /// <summary>
    /// Tornadoes can never pull this boss.
    /// </summary>
    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        return false;
    }
}
