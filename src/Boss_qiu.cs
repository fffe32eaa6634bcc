/*
 * A boss enemy whose fight is driven by Animator state behaviours that read and write its public
 * fields. On enable it finds its per-bar HP for the selected chapter, locks the camera and player
 * input, and becomes invincible for the entrance. The entrance runs jump start, jump loop and jump
 * end, repeating through the Enter trigger until ShowStart raises the boss. After that, Idle waits
 * for attackCD and sends the boss to Attack, JingBao or the attack3 trigger according to
 * curAttackI, which GetAttackI cycles. The states share curAttackI, attackCD,
 * attack1LastTimeTimer, isHitPlayer and modelStayPosition, and the hitPlayerCheck trigger reads
 * them to deal gun damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Boss_qiu : Enemy
{
    /// <summary>
    /// Matched against the selected chapter's BossHpConfigues in SubOnEnable to choose the HP held
    /// by one bar of the boss HP display.
    /// </summary>
    public BossType bossType;
    public GameObject bossCamera;
    public float modelPositionY = 1;
    public float modelPosotionZScale = 1;
    /// <summary>
    /// Attack index 0 can only return to Idle once its skill object is inactive and
    /// attack1LastTimeTimer, which is loaded from this value on entering Attack, has counted down
    /// to zero.
    /// </summary>
    public float attack1LastTime;
    [System.NonSerialized]
    public float attack1LastTimeTimer;
    public Vector3 modelEulerAngles;
    /// <summary>
    /// Reference point for the attack states: moveAttackBack measures its return distance along z
    /// from it, and moveAttackEnd ends by snapping the boss onto it.
    /// </summary>
    [System.NonSerialized]
    public Vector3 modelStayPosition;
    public float zhuangjiEffectHeight = 5;
    /// <summary>
    /// Keeps its previous value when no config in the chapter matches bossType.
    /// </summary>
    private int CurChapterBossHpOfOne;
    public float HurtNumY = 2;// 伤害飘数高度
    public float HurtNumZ = 2;// 伤害飘数
    /// <summary>
    /// The jump start and jump loop states turn jumpHeight, jumpTime, downTime and moveDis into
    /// speeds, so the jump timings must be non-zero.
    /// </summary>
    public float jumpHeight;
    public float jumpTime;
    public float downTime;
    public float moveDis;

    /// <summary>
    /// Total rise during the ShowStart state, spread over the middle half of that clip.
    /// </summary>
    public float lastJumpHeight;
    public float attackDownTime;
    public float attackUpTime;
    public float attackMoveSpeed;
    public float attackMoveDis;
    public float attackBackSpeed;

    /// <summary>
    /// Gun damage is attackGunDamage plus attackGunDamageAddWithLevel times the chapter level,
    /// truncated to int; for example 100 + 10 × 3 gives 130.
    /// </summary>
    public float attackGunDamage;
    public float attackGunDamageAddWithLevel;
    public HurtType attackGunHurtType;
    public GameObject attackGunYuJing;
    GameObject YuJing;
    public GameObject zhuangjiEffect;
    GameObject zhuangji;
    public GameObject gunForwardEffect;
    public GameObject gunBackEffect;

    /// <summary>
    /// Passed to CameraMgr.SetCameraMove in the order depth, height, width.
    /// </summary>
    public float CameraSetDeepth;
    public float CameraSetWide;
    public float CameraSetHeigh;

    /// <summary>
    /// Set by Boss_qiu_hitPlayerCheck while the player is inside the trigger during attack index 3,
    /// and cleared when the player leaves.
    /// </summary>
    [System.NonSerialized]
    public bool isHitPlayer;

    public void ShowZhuangjiEffect()
    {
        // The effect takes the player's x, the midpoint of the two heights raised by
        // zhuangjiEffectHeight, and the midpoint of the two z values; for example, player y 0,
        // boss y 4 and height 5 give y = 7.
        Vector3 targetTop = Data.self.CurPlayer.myTF.position;
        Vector3	pos = new Vector3(targetTop.x, (Data.self.CurPlayer.myTF.position.y + myTF.position.y) / 2 + zhuangjiEffectHeight, (Data.self.CurPlayer.myTF.position.z + myTF.position.z) / 2);
        // The handle is kept so HideZhuangjiEffect can recycle the effect; a second call before
        // hiding replaces the stored handle.
        zhuangji = Data.self.objectPool.SetSpawn(zhuangjiEffect, pos, Quaternion.identity);
    }

    public void HideZhuangjiEffect()
    {
        if (zhuangji)
        {
            // The check skips the recycle when nothing has been spawned yet or the object has been
            // destroyed.
            Pool.SetRecycleOrDestroy(zhuangji);
        }
    }

    public void ShowAttackGunYuJing()
    {
        // The warning sits half of attackMoveDis ahead of modelStayPosition in the facing
        // direction, just above the player's height; for example, stay z 10 and dis 8 give z 14
        // facing right and 6 facing left.
        Vector3 pos = new Vector3(modelStayPosition.x, Data.self.CurPlayer.myTF.position.y + 0.5f, !IsFaceRight ? modelStayPosition.z - attackMoveDis / 2 : modelStayPosition.z + attackMoveDis / 2);
        YuJing = Data.self.objectPool.SetSpawn(attackGunYuJing, pos, Quaternion.identity);

    }

    public void HideAttackGunYuJing()
    {
        // This only deactivates the warning; it does not hand it back through
        // Pool.SetRecycleOrDestroy.
        if(YuJing && YuJing.activeSelf) { 
            YuJing.SetActive(false);
        }
    }

    protected override void SubOnEnable()
	{
		//先不改变动作
		curAttackI = -1;
		// With curAttackI at -1, the first GetAttackI call gives (−1 + 1) % n = 0, and a zero
		// attackCD lets the boss act as soon as it is idle.
		attackCD = 0f;
        attack1LastTimeTimer = 0;
		// Decremented again at the end of StartDead.
		Data.self.curAttackBossNum++;
		if(bossCamera)
        {
			bossCamera.gameObject.SetActive(true);
		}
        

		// Takes the first config for the selected chapter whose bossType matches.
		for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
		{
			if(ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
			{
				CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
				break;
			}
		}

		// Logs a warning when curHp would need 98 or more bars of CurChapterBossHpOfOne.
		if(curHp / CurChapterBossHpOfOne >= 98)
		{
			Debug.Log("BossHpConfigues设置的太小了");
		}

		Data.self.BeBossComeCamera = true;
		// SetReceiveAttack ignores every hit while this flag is set.
		BeInvincible = true;
		CameraMgr.self.SetCameraMove (false, CameraSetDeepth, CameraSetHeigh, CameraSetWide, 0.5f);
        // The delay lets the 0.5 s camera move finish first; the doors are then placed around the
        // boss's z, the rear one (TheCameraZArea/2 + 21) behind and the front one
        // (TheCameraZArea/2 − 15) ahead, so an area of 40 gives 41 behind and 5 ahead.
        Tool.SetCoroutine(this,() => {
			CameraMgr.self.SetDoor(false, myTF.position - Vector3.forward * (CameraMgr.self.TheCameraZArea * 0.5f + 21), myTF.position + Vector3.forward * (CameraMgr.self.TheCameraZArea * 0.5f - 15));
			CameraMgr.self.isCanMove = false;
		},0.6f);

		// Player input and buttons are locked for the entrance; StartDead gives control back only
		// in endless mode or chapter index 24.
		Data.self.CurPlayer.IsDisControl = true;
		Data.self.beBtnDisable = true;

		SpawnInit(false, IdleType.Idle0);
		// Both gun effects start hidden; moveAttackBack turns gunBackEffect on and off.
		if (gunForwardEffect)
		{
			gunForwardEffect.SetActive(false);
		}

		if (gunBackEffect)
		{
			gunBackEffect.SetActive(false);
		}

		// The isDirectStart flag also suppresses the damage numbers in SetReceiveAttack.
		if (!Data.self.isDirectStart)
		{
			GamePanel.self.showBossHp(this, CurChapterBossHpOfOne, maxHp,ChapterBossEnum.机甲灰太狼二世);
		}
	}

	public override void SetComeState()
	{
		// This guard stops a second call from re-firing the Enter trigger while the entrance is
		// already playing.
		if (curStateType == StateEnum.Enter)
		{
			return;
		}
		SetState(StateEnum.Enter); 
		myAnimator.SetTrigger("Enter");
	}

	public override void GetAttackI()
	{
		if (attacks.Length > 0)
		{
			// Attacks run round-robin: with four attacks the index goes −1, 0, 1, 2, 3, 0, …. The
			// chosen attack's skillCd becomes the wait that Idle checks before starting it.
			curAttackI = (curAttackI + 1) % attacks.Length;
			attackCD = attacks[curAttackI].skillCd;
		}
	}

    protected override void SubUpdate()
    {
        // Counts down only while positive, so it may end slightly below zero.
        if(attack1LastTimeTimer > 0)
        {
            attack1LastTimeTimer -= Tool.deltaTime;
        }
    }

	/// <summary>
	/// 检测阴影位置
	/// </summary>
	public void ShadowCheck()
	{
		if (shadowTF && shadowTF.gameObject.activeSelf)
		{
			// The shadow follows the boss's x and z but stays at the player's height plus 1, so it
			// marks the floor under the boss while it is in the air.
			shadowTF.position = new Vector3(myTF.position.x , Data.self.CurPlayer.myTF.position.y + 1, myTF.position.z);
		}
	}

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
		// Hits are dropped when the boss is already at zero HP, the damage is not positive, or the
		// boss is invincible.
		if (curHp <= 0 || attack <= 0 || BeInvincible)
		{
			return;
		}
		curHp -= attack;
        // Hits of 9999 or more reduce HP but show no floating number.
        if (attack < 9999)
		{
			// The integer overload of Random.Range gives a vertical jitter of −2 to 1, and the
			// float overload gives a depth jitter anywhere within ±HurtNumZ.
			Vector3 v = new Vector3(bodyCenterV3.x, bodyCenterV3.y + HurtNumY + UnityEngine.Random.Range(-2, 2), bodyCenterV3.z + UnityEngine.Random.Range(-HurtNumZ, HurtNumZ));
			if (!Data.self.isDirectStart)
			{
				if (isCrit)
				{
					Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, v, Quaternion.identity).
					GetComponent<UINumber>().SetImaNum(attack);
				}
				else
				{
					Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, v, Quaternion.identity).
						GetComponent<UINumber>().SetImaNum(attack);
				}
			}
		}

		if (hurtType == HurtType.Burn)
		{
			// Stores the latest burning hit as burnDamage.
			burnDamage = attack;
		}

		// The buff is applied before the death check, so a killing hit still flashes red.
		SetHurtTypeBuff(hurtType, force, debuffTm);
		if (curHp <= 0)
		{
			setDead();
		}
	}

    //角色状态设置
    protected override void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
    {
		// No new buff while the boss is in the Up, Adsorption or BubbleControl state, or while a
		// debuff is already active.
		if (curStateType == StateEnum.Up || curStateType == StateEnum.Adsorption || curDebuffType != HurtType.Null || curStateType == StateEnum.BubbleControl)
		{
			return;
		}

		// Only Red and Burn have an effect; any other hurt type does nothing here.
		switch (hurtType)
		{
			case HurtType.Red:
				//受伤变色
				SetTurnRed();

				break;
			case HurtType.Burn:
				StartCoroutine(Burn());
				//受伤变色
				SetTurnRed();
				break;
		}
	}

    protected override void setDead()
    {
		// isDead makes repeat calls do nothing, so the Dead state is entered only once.
		if (isDead)
		{
			return;
		}
		isDead = true;
		SetState(StateEnum.Dead);
	}

	protected override IEnumerator StartDead()
	{
		// Plays each _Dead entry in turn: it spawns the effect at the entry's point, or at
		// bodyCenterV3 when there is none, adds optional sound and screen shake, then waits
		// EffectCD before the next entry.
		for (int i = 0; i < _Dead.Length; i++)
		{
			Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF != null ? _Dead[i].effectPointTF.position : bodyCenterV3, Quaternion.identity);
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

		// This cleanup runs only after the whole death sequence has played.
		Data.self.curAttackBossNum--;
		Data.self.curGroundEnemyBionts.Remove(this);

		Data.self.setAllEnemyDead();

		// The steps after this still run, because the coroutine body carries on until its next
		// yield.
		gameObject.SetActive(false);

		// Camera movement and player control are restored here only in endless mode or chapter
		// index 24.
		if (Data.self.endlessMode || Data.self.selectChapterI == 24)
		{
			CameraMgr.self.SetCameraMove(true, 0, 0, 0, 0.5f);
			Data.self.CurPlayer.IsDisControl = false;
		}
	}

    protected override void SubDisable()
    {
        // Clears the spawned impact effect and the gun warning whenever the boss is disabled.
        HideZhuangjiEffect();
        HideAttackGunYuJing();
    }
}
#region Boss_qiu_Attack
public class Boss_qiu_Attack : StateMachineBehaviour
{
    /// <summary>
    /// Resolved lazily from the Animator's parent, because the Animator sits on a child of the
    /// boss.
    /// </summary>
    Boss_qiu target;
    NormalSkill attack;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss_qiu>();
        }

        // Switches on the skill for the current index; OnStateUpdate treats the skill object going
        // inactive as the end of the attack.
        attack = target.attacks[target.curAttackI];
        attack.gameObject.SetActive(true);
        if(target.curAttackI == 0)
        {
            // Starts the minimum duration that attack index 0 must last.
            target.attack1LastTimeTimer = target.attack1LastTime;
        }
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Attack)
        {
            return;
        }

        // The skill's curve sets the playback speed across the clip, but only while the speed is
        // positive, so an Animator paused at 0 stays paused.
        if (animator.speed  > 0 ) {
            animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        }
        // Once the skill object is inactive, speed goes back to 1. Index 0 waits for its timer and
        // then goes to Idle, while indices 1 and 2 go to Laugh with LaughI set to 1 or 2. Index 3
        // has no branch here and leaves this state through other transitions.
        if (!attack.gameObject.activeSelf)
        {
            animator.speed = 1;
            if (target.curAttackI == 0)
            {
                if (target.attack1LastTimeTimer <= 0)
                {
                    target.SetState(Enemy.StateEnum.Idle);
                }
            }
            else if(target.curAttackI == 1)
            {
                animator.SetInteger("LaughI", 1);
                target.SetState(Enemy.StateEnum.Laugh);
            }
            else if (target.curAttackI == 2)
            {
                animator.SetInteger("LaughI", 2);
                target.SetState(Enemy.StateEnum.Laugh);
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Turns the skill off if the state is left before the skill ends itself.
        if (attack != null && attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
    }
}
#endregion
#region Boss_qiu_Dizzy
public class Boss_qiu_Dizzy : StateMachineBehaviour
{
    Boss_qiu target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss_qiu>();
        }
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Dizzy)
        {
            return;
        }
        // The boss goes back to Idle after one full play of the dizzy clip.
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
    }
}
#endregion
#region Boss_qiu_Hurt
public class Boss_qiu_Hurt : StateMachineBehaviour
{
    Boss_qiu target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss_qiu>();
        }
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Hurt)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1)
        {
            // After one play of the clip, the boss goes to dead handling if its HP is gone and to
            // Idle otherwise.
            if (target.curHp <= 0)
            {
                target.GoToDead();
            }
            else
            {
                target.SetState(Enemy.StateEnum.Idle);
            }
        }
    }
}
#endregion
#region Boss_qiu_Idle
public class Boss_qiu_Idle : StateMachineBehaviour
{
    Boss_qiu target;
    /// <summary>
    /// Both flags are reset each time Idle is entered, so the warning and the attack3 trigger each
    /// fire at most once per visit.
    /// </summary>
    bool toAttack3;
    bool hasShowYuJing;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss_qiu>();
        }

		toAttack3 = false;
		hasShowYuJing = false;
	}
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Idle)
        {
            return;
        }

        // The gun warning appears once the remaining cooldown before attack index 3 drops to 1 or
        // less.
        if (target.attackCD <= 1 && target.curAttackI == 3 && !hasShowYuJing)
        {
            hasShowYuJing = true;
            target.ShowAttackGunYuJing();
        }

        if (target.attackCD <= 0)
        {
            // Index 2 first plays the JingBao alarm state, which then moves to Attack. Index 3
            // also fires the attack3 trigger, and indices 0 and 1 go straight to Attack.
            if (target.curAttackI == 2)
            {
                target.SetState(Enemy.StateEnum.JingBao);
            }
            else if (target.curAttackI == 3 && !toAttack3)
            {
                toAttack3 = true;
                animator.SetTrigger("attack3");
                target.SetState(Enemy.StateEnum.Attack);
            }
            else if (target.curAttackI == 0 || target.curAttackI == 1)
            {
                target.SetState(Enemy.StateEnum.Attack);
            }
        }
    }
}
#endregion
#region Boss_qiu_Jingbao
/// <summary>
/// 警报动画
/// </summary>
public class Boss_qiu_Jingbao : StateMachineBehaviour
{
    /// <summary>
    /// Typed as Enemy rather than Boss_qiu, so this state works for any Enemy on the parent.
    /// </summary>
    Enemy target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.JingBao)
        {
            return;
        }
        // The boss moves to Attack after one full play of the alarm clip.
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Attack);
        }
    }
}
#endregion
#region Boss_qiu_ShowStart
public class Boss_qiu_ShowStart : StateMachineBehaviour
{
    Boss_qiu target;

    /// <summary>
    /// Set in OnStateEnter to lastJumpHeight divided by half the clip length.
    /// </summary>
    float jumpSpeed;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss_qiu>();
        }
        //跳跃半高度

        jumpSpeed = target.lastJumpHeight / (stateInfo.length / 2);
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Enter)
        {
            return;
        }

        // The rise is applied only between 40% and 90% of the clip, which is half its length, so
        // the total climb is about lastJumpHeight; for example, height 6 and a 2 s clip give 6
        // units per second for 1 s.
        if (stateInfo.normalizedTime >= 0.4f && stateInfo.normalizedTime < 0.9f)
        {
            target.myTF.Translate(Vector3.up * jumpSpeed * Tool.deltaTime);
            target.ShadowCheck();
        }
    }
}
#endregion

#region Boss_qiu_hitPlayerCheck
public class Boss_qiu_hitPlayerCheck : MonoBehaviour
{
    public Boss_qiu qiu;
    public void OnTriggerEnter(Collider collision)
    {
        // Marks the player as hit only when the contact happens while the boss is in Attack with
        // attack index 3.
        if (collision.transform.GetComponent<Player>() != null && qiu.curStateType == Enemy.StateEnum.Attack && qiu.curAttackI == 3 && !qiu.isHitPlayer)
        {
            qiu.isHitPlayer = true;
        }

        if(collision.transform.GetComponent<RabbitBase>() != null && qiu.curStateType == Enemy.StateEnum.Attack && qiu.curAttackI == 3)
        {
            // Each new trigger entry by a RabbitBase during attack index 3 deals one gun hit with
            // no force and no crit.
            collision.transform.GetComponent<RabbitBase>().SetReceiveAttack((int)(qiu.attackGunDamage + qiu.attackGunDamageAddWithLevel * Data.self.GetChapterLv()),Vector3.zero,false,qiu.attackGunHurtType);
        }
    }

    public void OnTriggerExit(Collider collision)
    {
        // The flag is cleared whenever the player leaves the trigger, whatever state the boss is
        // in.
        if (collision.transform.GetComponent<Player>() != null && qiu.isHitPlayer)
        {
            qiu.isHitPlayer = false;
        }
    }
}
#endregion

#region Boss_qiu_jump
public class Boss_qiu_jump : StateMachineBehaviour
{
    Boss_qiu target;
    float jumpEndTime;
    float downEndTime;
    float jumpSpeed;
    float downSpeed;
    float moveSpeed;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss_qiu>();
        }

        // Clears both transition flags so the loop is not left at once and its start is not
        // re-entered.
        if (animator.GetBool("toJumpEnd"))
        {
            animator.SetBool("toJumpEnd", false);
        }

        if (animator.GetBool("toJumpLoop"))
        {
            animator.SetBool("toJumpLoop", false);
        }

        // The rise lasts jumpTime from entry and the fall window lasts downTime after that; both
        // are measured in Tool.time.
        jumpEndTime = Tool.time + target.jumpTime;
        jumpSpeed = target.jumpHeight / target.jumpTime;

        downEndTime = jumpEndTime + target.downTime;
        downSpeed = 0;

        moveSpeed = target.moveDis / (target.jumpTime + target.downTime);
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Enter)
        {
            return;
        }
        //跳跃中
        if (Tool.time < jumpEndTime)
        {
            // Rising speed falls linearly from 2 × jumpSpeed to 0, so the climb totals jumpHeight;
            // for example, height 10 over 1 s starts at 20 units per second.
            target.myTF.Translate(Vector3.up * 2 * jumpSpeed * ((jumpEndTime - Tool.time ) / target.jumpTime) * Tool.deltaTime);
        } //下落中
        else if (Tool.time <= downEndTime || target.myTF.position.y > Data.self.CurPlayer.myTF.position.y + 0.5f)
        {
            if(downSpeed <= 0.1f) { 
                // downSpeed is computed once, at the start of the fall, as the height above the
                // player divided by downTime; for example, 10 units over 1 s gives 10.
                downSpeed = (target.myTF.position.y - Data.self.CurPlayer.myTF.position.y) / target.downTime;
            }
            // Falling speed grows linearly with the time since the fall began, reaching 2 ×
            // downSpeed at downTime, which covers the measured height.
            target.myTF.Translate(Vector3.down * 2 * downSpeed * ((Tool.time - jumpEndTime) / target.downTime) * Tool.deltaTime);
            if(target.myTF.position.y < Data.self.CurPlayer.myTF.position.y)
            {
                // An overshoot below the player's height is corrected to 0.4 above it.
                target.myTF.position = new Vector3(target.myTF.position.x, Data.self.CurPlayer.myTF.position.y + 0.4f, target.myTF.position.z);
            }
        } //结束
        else
        {
            if(Tool.time > downEndTime) { 
                // Only reached after the fall window has ended and the boss is near the player's
                // height; it flags the move to the landing state.
                animator.SetBool("toJumpEnd", true);
            }
            return;
        }
        // Forward drift is spread evenly over the rise and the fall, in the boss's local space.
        target.myTF.Translate(Vector3.forward * moveSpeed * Tool.deltaTime);
        target.ShadowCheck();
    }
}
#endregion
#region Boss_qiu_jump_end
public class Boss_qiu_jump_end : StateMachineBehaviour
{
    Boss_qiu target;
    bool jumpTimeChanged;
	public AudioClip tanTiaoAC;
    /// <summary>
    /// Set on the behaviour asset and never restored here, so the count carries on across visits.
    /// Starting from 3, the first two landings re-fire Enter and the third fires ShowStart.
    /// </summary>
    public int jumpTimes = 3;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss_qiu>();
        }
        jumpTimeChanged = false;

		//播放弹跳声音
        if(tanTiaoAC)
        {
			SoundEffectMgr.self.SetPlayEffectAC(tanTiaoAC);
		}
	}
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Enter)
        {
            return;
        }

        // normalizedTime stays at or above 1 after the clip ends, so jumpTimeChanged limits the
        // decrement to once per visit.
        if (stateInfo.normalizedTime >= 1 && !jumpTimeChanged)
        {
            jumpTimeChanged = true;
            jumpTimes -= 1;
            if (jumpTimes > 0)
            {
                animator.SetTrigger("Enter");
            }
            else
            {
                animator.SetTrigger("ShowStart");
            }
        }
    }
}
#endregion
#region Boss_qiu_jump_Start
public class Boss_qiu_jump_start : StateMachineBehaviour
{
    Boss_qiu target;
    float jumpSpeed;
    float moveSpeed;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss_qiu>();
        }

        // The upward factor falls from 1 to 0.5 across the clip, so upward speed eases from 2 ×
        // jumpSpeed down to jumpSpeed.
        jumpSpeed = 2 * (target.jumpHeight / target.jumpTime);

        moveSpeed = target.moveDis / (target.jumpTime + target.downTime);
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Enter)
        {
            return;
        }
        if (stateInfo.normalizedTime < 1)
        {
            target.myTF.Translate(Vector3.up * 2 * jumpSpeed * (0.5f * (1 - stateInfo.normalizedTime) + 0.5f) * Tool.deltaTime);
            // Forward speed ramps up from zero with normalizedTime towards moveSpeed.
            target.myTF.Translate(Vector3.forward * moveSpeed * stateInfo.normalizedTime * Tool.deltaTime);
            target.ShadowCheck();
        }
        else
        {
            // Asks for the jump loop state, which clears this flag when it is entered.
            animator.SetBool("toJumpLoop", true);
        }
    }
}
#endregion
#region Boss_qiu_laugh
public class Boss_qiu_laugh : StateMachineBehaviour
{
    Enemy target;
	public AudioClip laughAC;
	[Range(0, 1)]
	public float laughTime;
	bool isPlayingLaugh;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
		isPlayingLaugh = false;
	}
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Laugh)
        {
            return;
        }

		if (!isPlayingLaugh)
		{
			// The laugh sound plays only for LaughI 2, and only once, after the clip passes the
			// laughTime fraction; LaughI 1 plays silently.
			if(animator.GetInteger("LaughI") == 2)
			{
				if(stateInfo.normalizedTime >= laughTime)
                {
					isPlayingLaugh = true;
					SoundEffectMgr.self.SetPlayEffectAC(laughAC);
				}
			}
		}
		
		// The boss returns to Idle after one full play of the clip.
		if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Idle);
        }
    }
}
#endregion
#region Boss_qiu_moveAttackBack
public class Boss_qiu_moveAttackBack : StateMachineBehaviour
{
    Boss_qiu target;
    bool toEnd;
    float backEndTime;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss_qiu>();
        }
        toEnd = false;
        // Return time is the z distance to modelStayPosition divided by attackBackSpeed; for
        // example, 12 units at 6 units per second gives 2 s.
        float backTm = Mathf.Abs(target.myTF.position.z - target.modelStayPosition.z) / target.attackBackSpeed;
        backEndTime = Tool.time + backTm;

        target.gunBackEffect.SetActive(true);
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Attack)
        {
            return;
        }
        if(Tool.time >= backEndTime && !toEnd)
        {
            // toEnd keeps the end trigger and cleanup to a single frame.
            toEnd = true;
            animator.SetTrigger("moveAttackEnd");
            target.HideZhuangjiEffect();
            target.gunBackEffect.SetActive(false);
        } else
        {
            target.myTF.Translate(Vector3.back * target.attackBackSpeed * Tool.deltaTime);
        }
       
    }
}
#endregion
#region Boss_qiu_moveAttackEnd
public class Boss_qiu_moveAttackEnd : StateMachineBehaviour
{
    Boss_qiu target;
    float upSpeed;
    float upTimeEnd;
    Vector3 dir;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss_qiu>();
        }

        // dir is captured once on entry, and upSpeed is set so the boss covers that distance in
        // exactly attackUpTime.
        dir = target.modelStayPosition - target.myTF.position;

        upSpeed = dir.magnitude / target.attackUpTime;
        upTimeEnd = Tool.time + target.attackUpTime;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Attack)
        {
            return;
        }

        if(Tool.time >= upTimeEnd)
        {
            // The boss is snapped onto the stay position at the end so any drift from frame timing
            // is removed before it goes Idle.
            target.myTF.position = target.modelStayPosition;
            target.SetState(Enemy.StateEnum.Idle);
        } else
        {
            target.myTF.Translate(dir.normalized * upSpeed * Tool.deltaTime);
            target.ShadowCheck();
        }
    }
}
#endregion
