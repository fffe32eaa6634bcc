/*
 * Drives a boss enemy together with the ThreePigMgr on the same object and the PigShow animator
 * behaviours. Enabling it reads the chapter's HP setting, locks the player, shows the HP bar and
 * schedules the entry provocation and its audio. Damage flows through SetReceiveAttack. That
 * method either flashes the red body parts or enters Hurt, and at zero HP it starts the death
 * sequence. Special attacks run as loops: SetSpecialAttack1/2 enter Attack, and AttackBossShoePig
 * later calls SetOverSpecialAttack1/2. Those methods reschedule the next attack until a count is
 * reached and then tell threePigMgr the loop has ended. Death goes through DeadBossShoePig to
 * SetOverDead, and LandEscape calls SetOverEscape.
 */
using UnityEngine;
using System.Collections;

public class BossShoePig : Enemy
{

    public Animator carAni;
    public Animator gunAni;

    public Transform[] RedBodyTF;
    public Transform BossCamera;
    public BossType bossType;
    /// <summary>
    /// Per-unit HP taken from the chapter's BossHpConfigues entry whose bossType matches this boss.
    /// </summary>
    private int CurChapterBossHpOfOne;

    [CNName("特殊攻击1次数")]
    public int specialAttack1Time;
    [CNName("特殊攻击1间隔")]
    public float specialAttack1Interval;
    [System.NonSerialized]
    public int mSpecialAttack1Time;
    [CNName("特殊攻击2次数下限")]
    public int specialAttack2Min;
    [CNName("特殊攻击2次数上限")]
    public int specialAttack2Max;
    [CNName("特殊攻击2间隔")]
    public float specialAttack2Interval;
    [CNName("进场动画延迟")]
    public float provocationDelay;
    /// <summary>
    /// Target round count for the current special attack 2 loop, set by SetSpecialAttack2Times.
    /// </summary>
    private int speciaAttack2Time;
    [System.NonSerialized]
    public int mSpecialAttack2Time;
    public float escapeSpeed;
    public GameObject deadEffect;
    public GameObject telescopeObj;
    public GameObject matongsaiObj;
    public AudioClip escapeAudio;
    [System.NonSerialized]
    public ThreePigMgr threePigMgr;
    public AudioClip roleAC;
    public float HurtNumY = 2f;
    public float HurtNumZ = 2f;
    /// <summary>
    /// One-shot flags for SetTeach, so each panel opens at most once per enable.
    /// </summary>
    private bool IsUseRobotTank;
    private bool IsTeachSkill;
    [CNName("试用血量百分比")]
    public float beTryRateHp = 0.9f;
    [CNName("技能教学血量百分比")]
    public float beSkillTeach = 0.3f;

    protected override void SubOnEnable()
    {
        // The flags are cleared on every enable, so a re-enabled boss can show the chapter 0
        // panels again.
        IsUseRobotTank = false;
        IsTeachSkill = false;
        carAni.gameObject.SetActive(true);
        threePigMgr = GetComponent<ThreePigMgr>();
        // This count is decremented again in SetOverEscape.
        Data.self.curAttackBossNum++;

        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }
        // Warns when the HP spans 98 or more configured units. For example, curHp 10000 with
        // BossHpOfOne 100 gives 100, which logs the warning.
        if (curHp / CurChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }
        // The boss cannot be hurt and the player cannot act while the entry sequence plays.
        BeInvincible = true;
        Data.self.CurPlayer.IsDisControl = true;
        Data.self.beBtnDisable = true;
        if (!Data.self.isDirectStart)
        {
            GamePanel.self.showBossHp(this, (int)(maxHp / 10), maxHp, ChapterBossEnum.狼族大将军);
        }
        Tool.SetCoroutine(this, delegate ()
        {
            threePigMgr.SetComeProvocation();
        }, provocationDelay);
        // The role clip is delayed by the length of the come clip, so it starts after the come
        // audio that began at provocationDelay.
        Tool.SetCoroutine(this, delegate ()
        {
            SoundEffectMgr.self.SetPlayEffectAC(roleAC);
        }, provocationDelay + threePigMgr.comeAudio.length);
        if (telescopeObj)
        {
            telescopeObj.SetActive(false);
        }
    }

    public override void SetComeState()
    {
        myAnimator.Play("Walk", -1, 0);
        curStateType = StateEnum.Walk;
    }

    protected override void setDead()
    {
        // Repeated lethal hits all pass through here, so the guard makes sure the death coroutine
        // starts only once.
        if (isDead)
        {
            return;
        }
        isDead = true;
        StartCoroutine(StartDead());
    }

    override protected IEnumerator StartDead()
    {
        threePigMgr.SetDead();
        threePigMgr.SetDown();
        BeInvincible = true;
        Data.self.CurPlayer.IsDisControl = true;
        // The Dead state is set at the end of the frame, after the pigs have been told to fall.
        yield return new WaitForEndOfFrame();
        SetState(StateEnum.Dead);
        Data.self.setAllEnemyDead();
    }

    protected override void SubUpdate()
    {
        SetTeach();
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        // Damage is ignored once HP is used up, for non-positive amounts and for a dead boss.
        if (curHp <= 0 || attack <= 0 || isDead)
        {
            return;
        }
        if (BeInvincible)
        {
            return;
        }
        curHp -= attack;
        // Hits of 9999 or more subtract HP but show no number.
        if (attack < 9999)
        {
            // The integer Random.Range excludes its upper bound, so the y offset is one of -2, -1,
            // 0 or 1. The z offset is a float inside plus or minus HurtNumZ.
            Vector3 bodyPosi = new Vector3(bodyCenterV3.x, bodyCenterV3.y + HurtNumY + (Random.Range(-2, 2)), bodyCenterV3.z + Random.Range(-HurtNumZ, HurtNumZ));
            if (!Data.self.isDirectStart)
            {
                if (isCrit)
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, bodyPosi, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
                }
                else
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, bodyPosi, Quaternion.identity).GetComponent<UINumber>().SetImaNum(attack);
                }
            }
        }

        if (curHp > 0)
        {
            switch (hurtType)
            {
                // Red hits only show the red body parts and leave the state alone. Hurt types not
                // listed here cause no reaction at all.
                case HurtType.Red:
                    for (int i = 0; i < RedBodyTF.Length; i++)
                    {
                        RedBodyTF[i].gameObject.SetActive(true);
                    }
                    break;

                case HurtType.Down:
                case HurtType.FlyAway:
                case HurtType.HardHurt:
                case HurtType.Stun:
                    // Entering Hurt leads HurtBossShoePig to step curAttackI on to the next attack
                    // once the clip ends.
                    SetState(StateEnum.Hurt);
                    break;
            }
        }
        else
        {
            setDead();
        }
    }

    public void SetSpecialAttack1()
    {
        threePigMgr.SetSpecialAttack(0);
        mSpecialAttack1Time++;
        // curAttackI 1 makes AttackBossShoePig activate attacks[1] and call SetOverSpecialAttack1
        // when it finishes.
        curAttackI = 1;
        SetState(StateEnum.Attack);
    }

    public void SetSpecialAttack2()
    {
        threePigMgr.SetSpecialAttack(1);
        mSpecialAttack2Time++;
        curAttackI = 2;
        SetState(StateEnum.Attack);
    }

    public void SetSpecialAttack2Times()
    {
        // The integer Random.Range excludes its upper bound. With min 2 and max 5 the count is 2,
        // 3 or 4.
        speciaAttack2Time = UnityEngine.Random.Range(specialAttack2Min, specialAttack2Max);
    }

    public void SetOverSpecialAttack1()
    {
        SetState(StateEnum.Idle);
        // The next round is queued after specialAttack1Interval. If the boss died in the meantime,
        // the queued call does nothing.
        if (mSpecialAttack1Time < specialAttack1Time)
        {
            Tool.SetCoroutine(this, delegate (){
                if (isDead || curHp <= 0)
                {
                    return;
                }
                SetSpecialAttack1();
            }, specialAttack1Interval);
        }
        else
        {
            // After the last round, the loop is handed back to threePigMgr.
            threePigMgr.SetSpecialAttackEnd();
        }
    }

    public void SetOverSpecialAttack2()
    {
        SetState(StateEnum.Idle);
        if (mSpecialAttack2Time < speciaAttack2Time)
        {
            Tool.SetCoroutine(this, delegate ()
            {
                if (isDead || curHp <= 0)
                {
                    return;
                }
                SetSpecialAttack2();
            }, specialAttack2Interval);
        }
        else
        {
            threePigMgr.SetSpecialAttackEnd();
        }
    }

    public void SetOverDead()
    {
        // DeadBossShoePig calls this every frame once the death clip has ended. Checking carAni
        // makes the effect and sound happen only once.
        if (carAni.gameObject.activeSelf)
        {
            carAni.gameObject.SetActive(false);
            if (deadEffect)
            {
                deadEffect.SetActive(true);
            }
            Tool.SetCoroutine(this, delegate ()
            {
                SoundEffectMgr.self.SetPlayEffectAC(escapeAudio);
            }, 2);
        }
    }

    public void SetOverEscape()
    {
        gameObject.SetActive(false);
        Data.self.curAttackBossNum--;
        Data.self.curGroundEnemyBionts.Remove(this);
        // Only in endless mode or chapter 24 does the camera move and the player get control back
        // here.
        if (Data.self.endlessMode || Data.self.selectChapterI == 24)
        {
            CameraMgr.self.SetCameraMove(true, 0, 0, 0, 0.5f);
            Data.self.CurPlayer.IsDisControl = false;
        }
    }

    public override void GetAttackI()
    {

    }

    private void SetTeach()
    {
        // Panels are skipped in endless mode, on a direct start, or once the player is dead.
        if (Data.self.endlessMode || Data.self.isDirectStart || Data.self.CurPlayer.isDead)
        {
            return;
        }

        if (Data.self.selectChapterI == 0)
        {
            // Multiplying by 1.0f makes the ratio floating point. With maxHp 1000 the try panel
            // opens at curHp 900 or below, if the player is not already player 5.
            if (Data.self.curPlayerI != 5 && curHp * 1.0f / maxHp <= beTryRateHp && !IsUseRobotTank)
            {
                PanelTryUseRole.OpenPanel(RoleType.T_Car, 5);

                IsUseRobotTank = true;
            }

            // With the default 0.3 and maxHp 1000, the skill teaching panel opens at curHp 300 or
            // below.
            if (curHp * 1.0f / maxHp <= beSkillTeach && !IsTeachSkill)
            {
                PanelTeach.OpenPanel(TeachEnum.Teach_Skill, GamePanel.self.skillBtn.transform, Data.self.selectChapterI);
                IsTeachSkill = true;
            }
        }
    }

    /// <summary>
    /// This boss always reports false to the tornado check.
    /// </summary>
    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        return false;
    }
}
