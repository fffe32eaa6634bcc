/*
 * Boss enemy whose enabling starts a boss encounter. It raises the active boss count, turns on the
 * boss camera and body parts, becomes invincible, and sets the player's IsDisControl and
 * beBtnDisable flags. It then looks up the selected chapter's hp-per-bar value for its BossType
 * and shows the hp bar. Hits subtract hp and spawn floating numbers. At zero hp a timed chain of
 * death effects plays, after which the boss either hides itself or moves to ShowRobotPre when
 * IsHaveBigBoss is set. GetAttackI cycles through attackConfigs, repeating each one repeatTimes
 * before moving on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Boss0_0 : Enemy
{
    //Boss的类型
    public BossType bossType;

    public Transform BossCamera;
    public AttackConfig[] attackConfigs;
    public Transform[] BodyTF;
    /// <summary>
    /// Hp covered by one hp-bar segment for this boss in the selected chapter; it stays 0 when no
    /// config matches bossType.
    /// </summary>
    int CurChapterBossHpOfOne;
    public Animator GuangTouQiangAnimator;
    public AudioClip WalkAudioClip;
    [System.NonSerialized]
    public int curAttackTimes;
    public bool IsHaveBigBoss = false;//判断是否有大boss(机甲灰太狼)
    public float HurtNumY=2;
    public float HurtNumZ=2;
    protected override void SubOnEnable()
    {
        Data.self.curAttackBossNum++;
        BossCamera.gameObject.SetActive(true);
        Data.self.BeBossComeCamera = true;
        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }
        // Logs a warning when hp spans 98 or more bars; for example, 10000 hp at 100 per bar gives
        // 100.
        if (curHp / CurChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }
        for (int i = 0; i < BodyTF.Length; i++)
        {
            BodyTF[i].gameObject.SetActive(true);
        }
        // Starts invincible, so SetReceiveAttack ignores every hit until this flag is cleared.
        BeInvincible = true;
        curAttackTimes = 0;
        Data.self.CurPlayer.IsDisControl = true;
        Data.self.beBtnDisable = true;
        // The hp bar is skipped in direct-start mode.
        if (!Data.self.isDirectStart)
        {
            GamePanel.self.showBossHp(this, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.机甲灰太狼);
        }
    }

    public override void SetComeState()
    {
        myAnimator.Play("Enter", -1, 0f);
        curStateType = StateEnum.Enter;
    }

	public override void SetReceiveAttack (int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
	{
		// Hits are ignored when hp is already at or below zero, the damage is not positive, or the
		// boss is invincible.
		if (curHp <= 0 || attack <= 0 || BeInvincible)
			return;
		curHp -= attack;
		// Damage of 9999 or more shows no number. Otherwise the number appears at the body centre,
		// shifted randomly by up to HurtNumY in y and HurtNumZ in z.
		if (attack < 9999)
        {
            Vector3 a = new Vector3(bodyCenterV3.x, bodyCenterV3.y + UnityEngine.Random.Range(-HurtNumY, HurtNumY), bodyCenterV3.z + UnityEngine.Random.Range(-HurtNumZ, HurtNumZ));
            if (!Data.self.isDirectStart)
            {
                if (isCrit)
                    Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, a, Quaternion.identity, null, true).GetComponent<UINumber>().SetImaNum(attack);
                else
                    Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, a, Quaternion.identity, null, true).GetComponent<UINumber>().SetImaNum(attack);
            }
        }
        if (curHp <= 0)
			setDead ();

	}

	protected override void setDead ()
	{
		// isDead is only set when the death coroutine finishes; until then the curHp guard in
		// SetReceiveAttack stops this from running again.
		if (isDead)
			return;
		// When a big boss follows, the active boss count is left unchanged here.
		if (IsHaveBigBoss==false)
		{
			Data.self.curAttackBossNum --;
		}
		SetState (StateEnum.Idle);
		Data.self.curGroundEnemyBionts.Remove (this);
		StartCoroutine (StartDead ());
	}

	protected override IEnumerator StartDead ()
	{
		// Each death effect spawns at its point, or at the body centre if it has none, plays its
		// optional sound, then waits its EffectCD. The whole sequence therefore lasts the sum of
		// all EffectCD values.
		for (int i = 0; i < _Dead.Length; i++) {
			Data.self.objectPool.SetSpawn (_Dead [i].EffectObj, _Dead [i].effectPointTF == null ? bodyCenterV3 : _Dead [i].effectPointTF.position, Quaternion.identity, null, true);
            if (_Dead[i].effectAC!=null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
            }
			yield return new WaitForSeconds (_Dead [i].EffectCD);
		}
        for (int i = 0; i < BodyTF.Length; i++)
        {
            BodyTF[i].gameObject.SetActive(false);
        }
		if (IsHaveBigBoss == true)
        {
            SetState(StateEnum.ShowRobotPre);
            Data.self.CurPlayer.IsDisControl = true;
        }
        else
        {
            gameObject.SetActive(false);
        }
		isDead = true;
	}

    /// <summary>
    /// 自动释放技能
    /// </summary>
	public override void GetAttackI ()
	{
		// curAttackTimes is not incremented here. Example: with repeatTimes 3, once the count
		// reaches 3 the index moves to the next config (wrapping to 0 after the last), the count
		// resets, and the CD becomes that skill's skillCd. Otherwise repeatInternal spaces the
		// repeats.
		if (curAttackTimes >= attackConfigs [curAttackI].repeatTimes) {
			curAttackI++;
			if (curAttackI >= attackConfigs.Length)
				curAttackI = 0;
			curAttackTimes = 0;
			attackCD = attacks [curAttackI].skillCd; //CD时间
		} else
			attackCD = attackConfigs [curAttackI].repeatInternal;
	}

    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        // Never pulled in by a Tornado.
        return false;
    }
}
