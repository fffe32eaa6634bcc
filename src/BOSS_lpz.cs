/*
 * Boss enemy that counts itself as an active boss on enable and looks up its per-chapter HP unit.
 * It also locks player input and makes itself invincible until the Enter state behaviour releases
 * both. Damage arrives through SetReceiveAttack, which spawns floating numbers and triggers death
 * once HP reaches zero. The death coroutine plays the _Dead effect list in order and then undoes
 * the boss count. Footstep sound is throttled by a timer ticked in SubUpdate, and the state
 * behaviours read stayPos, downTargetPos, isInSky and attack3 from here.
 */
using System;
using System.Collections;
using UnityEngine;

public class BOSS_lpz : Enemy
{
	public BossType bossType;

	public Transform bossCamera;

	/// <summary>
	/// Per-chapter HP unit for this bossType, passed to the HP bar; it stays 0 if no config entry
	/// matches.
	/// </summary>
	private int CurChapterBossHpOfOne;

	[NonSerialized]
	public Vector3 stayPos;

	[NonSerialized]
	public Vector3 downTargetPos;

	public GameObject attack3;

	[NonSerialized]
	public bool isInSky;

	public AudioClip WalkAudioClip;

	private bool isPlaying;

	private float moveAudioLength;

	public float HurtNumY = 2f;

	public float HurtNumZ = 2f;

	public BOSS_lpz()
	{
	}

	protected override void SubOnEnable()
	{
		Data.self.curAttackBossNum++;
		if (bossCamera)
		{
			bossCamera.gameObject.SetActive(true);
		}
		Data.self.BeBossComeCamera = true;
		// Takes the first BossHpConfigues entry whose bossType matches; any later duplicates are
		// ignored.
		for (int i = 0; i < (int)ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
		{
			if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == this.bossType)
			{
				this.CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
				break;
			}
		}
		// Logs when current HP is 98 or more of these units, e.g. 10000 HP with a unit of 100
		// gives 100.
		if (this.curHp / this.CurChapterBossHpOfOne >= 98)
		{
			Debug.Log("BossHpConfigues设置的太小了");
		}
		this.isInSky = false;
		// The boss is invincible and the player is locked during the entrance; EnterBOSS_lpz
		// clears both when the walk-in ends.
		this.BeInvincible = true;
		Data.self.CurPlayer.IsDisControl = true;
		Data.self.beBtnDisable = true;
		if (!Data.self.isDirectStart)
		{
			GamePanel.self.showBossHp(this, this.CurChapterBossHpOfOne, this.maxHp, ChapterBossEnum.狼族大将军);
		}
	}

	public override void SetComeState()
	{
		myAnimator.Play("Enter", -1, 0f);
		curStateType = Enemy.StateEnum.Enter;
	}

	public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0f, bool isSetDeadLine = false)
	{
		// Ignores hits once HP is gone, any zero or negative damage, and every hit while
		// invincible.
		if (curHp <= 0 || attack <= 0 || BeInvincible)
		{
			return;
		}
		curHp -= attack;
		// Hits of 9999 or more still lower HP but show no number.
		if (attack < 9999)
		{
			// Each number is offset randomly by up to HurtNumY in height and HurtNumZ in depth
			// around the body centre, so repeated hits land at different spots.
			Vector3 vector3 = new Vector3(bodyCenterV3.x, bodyCenterV3.y + UnityEngine.Random.Range(-HurtNumY, HurtNumY), bodyCenterV3.z + UnityEngine.Random.Range(-HurtNumZ, HurtNumZ));
			if (!Data.self.isDirectStart)
			{
				if (!isCrit)
				{
					Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, vector3, Quaternion.identity, null, true).GetComponent<UINumber>().SetImaNum(attack);
				}
				else
				{
					Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, vector3, Quaternion.identity, null, true).GetComponent<UINumber>().SetImaNum(attack);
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
		// Guard so a second lethal hit does not enter the Dead state again.
		if (isDead)
		{
			return;
		}
		isDead = true;
		SetState(Enemy.StateEnum.Dead);
	}

	protected override IEnumerator StartDead()
	{
		// Effects fire one after another, each followed by its own EffectCD wait; an effect with
		// no point uses the body centre.
		for (int i = 0; i < (int)this._Dead.Length; i++)
		{
			Data.self.objectPool.SetSpawn(this._Dead[i].EffectObj, this._Dead[i].effectPointTF != null ? this._Dead[i].effectPointTF.position : bodyCenterV3, Quaternion.identity, null, true);
			if (this._Dead[i].effectAC != null)
			{
				SoundEffectMgr.self.SetPlayEffectAC(this._Dead[i].effectAC);
			}
			if (this._Dead[i].isShakeCamera)
			{
				CameraMgr.self.shakeScreen(ShakeType.shakeType1);
			}
			yield return new WaitForSeconds(this._Dead[i].EffectCD);
		}
		// Balances the increment made in SubOnEnable.
		Data.self.curAttackBossNum--;
		Data.self.curGroundEnemyBionts.Remove(this);
		Data.self.setAllEnemyDead();
		base.gameObject.SetActive(false);
	}

	protected override void SubUpdate()
	{
		checkMoveAudio();
	}

	public void playMoveAudio()
	{
		// While a step sound is still counting down, further calls are dropped, so the walk clip
		// starts at most once per 0.8 seconds.
		if (isPlaying)
		{
			return;
		}
		SoundEffectMgr.self.SetPlaySpeakAC(WalkAudioClip);
		isPlaying = true;
		moveAudioLength = 0.8f;
	}

	private void checkMoveAudio()
	{
		if (!isPlaying)
		{
			return;
		}
		if (moveAudioLength <= 0f)
		{
			isPlaying = false;
			moveAudioLength = 0f;
			return;
		}
		// Counts down in Tool time; isPlaying is cleared on the first update after the timer
		// reaches zero.
		moveAudioLength -= Tool.deltaTime;
	}

	public override bool GetIsCanBeAdsorption(Tornado tornado)
	{
		// A Tornado can never pull this boss.
		return false;
	}
}
