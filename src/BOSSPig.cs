/*
 * Boss enemy. On enable it counts itself as an active boss, shows its camera, locks player control
 * and buttons, and looks up the per-unit HP value for its bossType in the selected chapter to feed
 * the boss HP display. Damage is ignored while invincible. Lethal damage goes through setDead into
 * the Dead state, whose coroutine plays each _Dead effect step in turn, then unregisters the boss
 * and deactivates it. GetAttackI picks the next attack index and cooldown from attackConfigs,
 * switching between basic attack 0 and a rotating special attack.
 */
using UnityEngine;
using System.Collections;

public class BOSSPig : Enemy
{
    public BossType bossType;
    public Transform bossCamera;
    /// <summary>
    /// Per-unit HP for this bossType from the chapter's BossHpConfigues, passed to showBossHp
    /// together with maxHp. If no entry matches, it keeps its previous value.
    /// </summary>
    private int CurChapterBossHpOfOne;
    [System.NonSerialized]
    public Vector3 stayPos;
    [System.NonSerialized]
    public Vector3 downTargetPos;
    [System.NonSerialized]
    public bool isInSky;

    public AttackConfig[] attackConfigs;
    public float loopAttackInterval;

    public GameObject houEffect;
    public AudioClip houAC;
    [Range(0, 1)]
    public float playHouACTime;

    public AudioClip WalkAudioClip;
    /// <summary>
    /// isPlaying and moveAudioLength throttle the walk sound: after one starts, another cannot
    /// start until checkMoveAudio's 0.8 s countdown runs out.
    /// </summary>
    bool isPlaying;
    float moveAudioLength;

    [System.NonSerialized]
    public int curAttackTimes;
    /// <summary>
    /// Last special attack used. It advances 1, 2, … and wraps back to 1, so the basic attack 0 is
    /// never chosen as a special.
    /// </summary>
    int specialAttackIndex;
    #region SubEnable
    public float HurtNumY = 2;
    public float HurtNumZ = 2;

    protected override void SubOnEnable()
    {
        Data.self.curAttackBossNum++;
        if (bossCamera)
        {
            bossCamera.gameObject.SetActive(true);
        }
        Data.self.BeBossComeCamera = true;

        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }
        // This is integer division: curHp 10000 over a per-unit value of 100 gives 100, which logs
        // the warning.
        if (curHp / CurChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }

        isInSky = false;
        // The boss cannot be damaged, and the player has no control or buttons, while the entrance
        // plays.
        BeInvincible = true;
        Data.self.CurPlayer.IsDisControl = true;
        if (FollowC.self)
        {
            FollowC.self.IsStandBy = true;
        }
        Data.self.beBtnDisable = true;

        if (!Data.self.isDirectStart) 
        {
            GamePanel.self.showBossHp(this, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.狂暴大野猪);
        }        
    }

    public override void SetComeState()
    {
        myAnimator.Play("Enter", -1, 0);
        curStateType = StateEnum.Enter;
    }
    #endregion
    #region RecieveAttack
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        // Hits on an already dead boss, hits with zero or negative damage, and hits while
        // invincible all do nothing.
        if (curHp <= 0 || attack <= 0 || BeInvincible)
        {
            return;
        }

        curHp -= attack;
        // Hits of 9999 or more still deal their damage but show no floating number.
        if (attack < 9999)
        {
            // The number appears at the body centre, moved at random by up to ±HurtNumY vertically
            // and ±HurtNumZ in depth.
            Vector3 destPos = new Vector3(bodyCenterV3.x, bodyCenterV3.y + Random.Range(-HurtNumY, HurtNumY), bodyCenterV3.z + Random.Range(-HurtNumZ, HurtNumZ));
            if (!Data.self.isDirectStart) 
            {
                if (isCrit)
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, destPos, Quaternion.identity, null, true).GetComponent<UINumber>().SetImaNum(attack);
                }
                else
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, destPos, Quaternion.identity, null, true).GetComponent<UINumber>().SetImaNum(attack);
                }
            }            
        }

        if (curHp <= 0)
        {
            setDead();
        }
    }
    protected override void setDead()
    {
        // This guard makes sure the Dead state is set only once.
        if (isDead)
        {
            return;
        }
        isDead = true;
        SetState(StateEnum.Dead);        
    }
    protected override IEnumerator StartDead()
    {
        // Each _Dead entry spawns its effect at its own point (or at the body centre if none is
        // set), plays its sound and shakes the camera if configured, then waits EffectCD before
        // the next entry.
        for (int i = 0; i < _Dead.Length; i++)
        {
            Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, ((_Dead[i].effectPointTF == null) ? bodyCenterV3 : _Dead[i].effectPointTF.position), Quaternion.identity, null, true);
            if (_Dead[i].effectAC != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
            }
            if (_Dead[i].isShakeCamera)
            {
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);
            }
            yield return new WaitForSeconds(_Dead[i].EffectCD);
        }

        // The boss leaves the boss counter and the ground enemy list, and is deactivated, only
        // after every effect step has finished.
        Data.self.curAttackBossNum--;
        Data.self.curGroundEnemyBionts.Remove(this);
        Data.self.setAllEnemyDead();
        gameObject.SetActive(false);
        yield break;
    }
    #endregion
    protected override void SubUpdate()
    {
        checkMoveAudio();
    }

    public void playMoveAudio()
    {
        // Calls made while the previous walk sound's window is still open are dropped.
        if (isPlaying)
        {
            return;
        }
        SoundEffectMgr.self.SetPlaySpeakAC(WalkAudioClip);
        isPlaying = true;
        moveAudioLength = 0.8f;
    }

    void checkMoveAudio()
    {
        if (isPlaying)
        {
            // The countdown uses Tool.deltaTime on each SubUpdate. Once it reaches 0 or below,
            // playMoveAudio can play again.
            if (moveAudioLength <= 0)
            {
                isPlaying = false;
                moveAudioLength = 0;
            }
            else
            {
                moveAudioLength -= Tool.deltaTime;
            }
        }
    }

    /// <summary>
    /// A Tornado can never pull in this boss.
    /// </summary>
    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        return false;
    }

    /// <summary>
    /// Example: with attackConfigs[0].repeatTimes = 3, attack 0 repeats with repeatInternal
    /// cooldowns until curAttackTimes reaches 3. It then switches to special 1 using that skill's
    /// skillCd. After special 1 reaches its repeatTimes, it goes back to 0, and the next switch
    /// picks special 2, wrapping to 1 once past attacks.Length.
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
                if (specialAttackIndex >= attacks.Length)
                {
                    specialAttackIndex = 1;
                }
                curAttackI = specialAttackIndex;
            }
            curAttackTimes = 0;

            // A special index past the end of attackConfigs (which can be shorter than attacks)
            // falls back to attack 0, with loopAttackInterval as the cooldown.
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
            // Same attack again: the cooldown between repeats comes from its config.
            attackCD = attackConfigs[curAttackI].repeatInternal;
        }
    }
}
