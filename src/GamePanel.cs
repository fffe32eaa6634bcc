/*
 * Runs the in-game HUD as a singleton panel. OnEnable resets per-run state in Data and the helper
 * managers, and shows the attack, skill and partner controls only when their teaching is done or
 * skipped. Update then feeds joystick and attack input to the current player, counts play time and
 * drives the idle hint and the skill button. SetStartGame locks input until doUiAniMgr reports its
 * animation over, and Update then unlocks it once. stopGame, continueGame and StartGoBackCapter
 * pause, resume and leave the run, while showGameWin, showBossHp and the fly-panel methods react
 * to chapter events.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections.Generic;
using GMGSDK;
using LSDK;

//类名必须和文件名一样
public class GamePanel : MonoBehaviour
{
	/// <summary>
	/// Name passed to UiMgr.GetPanel when OpenPanel has no instance yet.
	/// </summary>
	public const string panelName = "GamePanel";
	/// <summary>
	/// Set in Awake; OpenPanel fills it from UiMgr if no instance has woken.
	/// </summary>
	public static GamePanel self;
	public GameObject nomalPanel;
	public GameObject flyShootPanel;
	public EventTrigger attackBtn;
	public Transform stopPanel;
	public BossComeWarning BossComePanel;
	public SkillBtn skillBtn;
	public Texture[] skillBtnImgSpr;
	private bool isAttackBtnDown = false;
	/// <summary>
	/// Seconds between forwards of the attack button state to the player; see Update.
	/// </summary>
	public float attackBtnCD = 1f;
	private float tempAttackBtnCD = 0f;
	public TaskShow taskShow;
	public AudioClip BossComeAudio;
	public SetPlayMoveControl moveControl;
	public GameDoubleHit gameDoubleHit;
	public GoRight goRightAni;
	public BossHp bossHp;
	public Transform skillTipAni;
	public Transform backMainMenuTip;
	public GameObject taskTopShow;
	public GameObject pauseObj;
	public TransformBar transformBar;
	public MemberUseControl memberUseControl;
	public DoUIAniMgr doUiAniMgr;
	[System.NonSerialized]
	public bool beTeachFlySkill = false;
	[System.NonSerialized]
	public bool beTeachMove = false;

	private Vector3 initLocalPos;
	private bool isTeach = false;
	private bool beGameIn = false;
	/// <summary>
	/// Lower bound applied to the car's first skill cooldown in GetSkillCD.
	/// </summary>
	float minSkillCD;
	/// <summary>
	/// Cleared by SetStartGame and set by Update once doUiAniMgr finishes, so control is unlocked
	/// once per start.
	/// </summary>
	private bool beDoUIAniOver = false;
	[System.NonSerialized]
	public bool beStopGame = false;

	int weaponI = 0;
	bool beHasShowStartTask = false;
	bool beGameWinAni = false;

	public static bool bePanelActive()
	{
		if(self==null||!self.gameObject.activeSelf)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// When self is null the panel is looked up by panelName, and UiMgr must return it so the last
	/// line has an instance to activate.
	/// </summary>
	public static void OpenPanel()
	{
		if(self==null)
		{
			Transform t = UiMgr.self.GetPanel(panelName);
			if(t)
			{
				self = t.GetComponent<GamePanel>();
			}
		}
		self.gameObject.SetActive(true);

	}

	void Awake()
	{
		self=this;
		// Home position, restored by OnEnable and by SetPanelShow(true).
		initLocalPos = transform.localPosition;
	}

	void OnEnable()
	{
		transform.localPosition = initLocalPos;
		// Registers stopGame as a panel action. OnDisable removes the list's last entry, which is
		// this one only if nothing was added after it.
		UiMgr.self.PanelAction.Add(()=>{
			stopGame();
		});
		nomalPanel.gameObject.SetActive (true);
		taskShow.gameObject.SetActive (true);
		beHasShowStartTask = false;
		GetSkillCD (true);
		BossComePanel.gameObject.SetActive (false);
		beGameWinAni = false;
		SpecialEnemy.ShowShoesAudioNum = 0;
		SoundEffectMgr.self.SetPlayBgAC (UiMgr.self.gameBgAudio);
		bossHp.gameObject.SetActive (false);
		Data.self.curReviveNum = 0;
		Data.self.passGameUseTime = 0f;

		// Each of these three controls appears when its teaching step is over, teaching is
		// cancelled, the chapter index is above 0 or endless mode is on.
		if(TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Attack) || InitSet.self.beCancleTeach||Data.self.selectChapterI>0||Data.self.endlessMode)
		{
			attackBtn.gameObject.SetActive (true);
		}else{
			attackBtn.gameObject.SetActive (false);
		}
		
		if(TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Skill) || InitSet.self.beCancleTeach||Data.self.selectChapterI>0||Data.self.endlessMode)
		{
			skillBtn.gameObject.SetActive (true);
		}else{
			skillBtn.gameObject.SetActive (false);
		}
		
		if(TeachMgr.self.CheckTeachOver(TeachEnum.召唤伙伴) || InitSet.self.beCancleTeach||Data.self.selectChapterI>0||Data.self.endlessMode)
		{
			memberUseControl.gameObject.SetActive (true);
		}else{
			memberUseControl.gameObject.SetActive (false);
		}
		
		if(doUiAniMgr)
		{
			doUiAniMgr.SetInit(false);
		}

		beTeachMove = false;
		skillTipAni.gameObject.SetActive (false);
		StoryDialogMgr.self.GetDialogFlag();
		// Input stays locked until Update sees the UI animation finish.
		Data.self.beBtnDisable=true;
		beTeachFlySkill = false;

		if(transformBar)
		{
			transformBar.SetTransformBar();
		}

		Data.self.beGameRunning = true;
		if(Data.self.endlessMode)
		{
			// Counts endless runs once per enable; EndLessBossWave restarts at 0 in every mode.
			Data.self.EnterEndLessModelNum++;
		}
		Data.self.EndLessBossWave = 0;
		memberUseControl.SetInit();

		isTeach = false;
		GetOffCar.beGetOffCar = false;
		SetShowRabbitHelpAniInit();
		beStopGame = false;
		// Lets stopGame act; StartGoBackCapter clears it.
		beGameIn=true;

		ADManager.instance.gameReliveTimeInLevel = 0;
		
	}

	void OnDisable()
	{
		Data.self.beGameRunning = false;
		// Disabling the panel marks the run stopped and switches endless mode off.
		Data.self.endlessMode=false;
		if(UiMgr.self.PanelAction.Count>=1)
		{
			// Drops the action added in OnEnable, guarded against an empty list.
			UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count-1);
		}

	}

	/// <summary>
	/// Works in car form, or at init in any form. The car id comes from the player when it is a car
	/// and from curCarI otherwise. The cooldown is the larger of skill 0's SkillCD and minSkillCD,
	/// so 8 and 0 give 8. In any other case the skill button is hidden.
	/// </summary>
	public  void GetSkillCD(bool beInit = false)
	{
		if(Data.self.CurPlayer.curType==RoleType.T_Car||beInit)
		{
			int idI = Data.self.curCarI;
			if(Data.self.CurPlayer.curType==RoleType.T_Car)
				idI = Data.self.CurPlayer.id;
			
			Data.PlayerProperty pro = Data.self.CarPropertys[idI];
			
			float skillCD = pro.SkillPropertys[0].SkillCD > minSkillCD ?  (float)pro.SkillPropertys[0].SkillCD : minSkillCD;
			
			if(skillBtn)
			{
				skillBtn.SetSkillInit(idI,skillCD);
			}
		}else{
			skillBtn.gameObject.SetActive(false);
		}
	}
	// Update is called once per frame
	void Update()
	{
		// Nothing below works without a current player.
		if(!Data.self.CurPlayer)
		{
			return;
		}

        // One-time unlock after the intro UI animation, which also calls the player's SetTeach.
        if (doUiAniMgr.BeDoAniOver() && !beDoUIAniOver) 
        {
            beDoUIAniOver = true;
            Data.self.CurPlayer.IsDisControl = false;
            Data.self.beBtnDisable = false;
			Data.self.CurPlayer.SetTeach();
        }
		// Joystick state reaches the player only when the player is active and not
		// keyboard-driven, input is unlocked, no success or fail panel is open and isComeEnd is
		// set. The second argument is the inverted isLeft.
		if (Data.self.CurPlayer && Data.self.CurPlayer.gameObject.activeSelf&& !Data.self.CurPlayer.isKeyBoardControl &&  !Data.self.beBtnDisable && !PanelGameSuccess.bePanelActive () && !PanelGameFail.bePanelActive () && Data.self.CurPlayer.isComeEnd)
				Data.self.CurPlayer.SetControlMove (moveControl.isClick, !moveControl.isLeft);
		
		// Attack state is sampled, not sent on each event: it goes out when the counter runs out,
		// and the counter then refills to attackBtnCD. With attackBtnCD 1, a press or release can
		// take up to about 1 second to reach the player.
		if (tempAttackBtnCD <= 0)
		{
			Data.self.CurPlayer.SetControlAttack(isAttackBtnDown);
			tempAttackBtnCD = attackBtnCD;
		} else {
			tempAttackBtnCD -= Tool.deltaTime;
		}
		
		if (!Data.self.isGameWin && !Data.self.isGameOver)
		{
			// Play time uses Time.deltaTime and stops once the game is won or over.
			Data.self.passGameUseTime += Time.deltaTime;
		}

		showFreeTeach();
		UpdateShowSkill();
	}

	/// <summary>
	/// Hides the skill button outside car form and brings it back in car form under the same
	/// teaching rules as OnEnable.
	/// </summary>
	void UpdateShowSkill(){
		if(skillBtn.gameObject.activeSelf)
		{
			if(Data.self.CurPlayer.curType!=RoleType.T_Car)
			{
				skillBtn.gameObject.SetActive(false);
			}
		}else{
			if(Data.self.CurPlayer.curType==RoleType.T_Car)
			{
				if(TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Skill)|| InitSet.self.beCancleTeach||Data.self.selectChapterI>0||Data.self.endlessMode)
				{
					skillBtn.gameObject.SetActive(true);
				}
			}
		}
	}


	/// <summary>
	/// The checks run in order: skill ready, input unlocked, then the T_Wu form, which only shows a
	/// tip naming the car. The cooldown and the skill sound start only when SetControlSkill returns
	/// true.
	/// </summary>
	public void SetReleaseSkills(int i)
	{
		if(!skillBtn.CanUseSkill())
		{
			return;
		}

		if(Data.self.beBtnDisable)
			return;

		if (Data.self.CurPlayer.curType==RoleType.T_Wu) //变形中使用技能的提示
		{
			UiMgr.self.panelShowTips.ShowWordTips("您的" + LItemManager.Instance.GetItem(ItemID.GetRoleItemID(RoleType.T_Car, Data.self.curCarI)).name + "已破损，无法使用技能");
			return;
		}
		if (Data.self.CurPlayer.SetControlSkill(i))
		{
			skillBtn.SetUseSkill();
			SoundEffectMgr.self.SetPlayEffectAC(UiMgr.self.playerSkillAudios[0].audioClips[i]);
		}
		
		// Ends the skill teaching step for index 0 whether or not the skill fired.
		if(PanelTeach.bePanelActive()&& i==0 && PanelTeach.self.teachEnum==TeachEnum.Teach_Skill)
		{
			PanelTeach.self.SetEndTeach(TeachEnum.Teach_Skill);
		}
	}

	public void SetUseMember(int index)
	{
		if(Data.self.beBtnDisable)
			return;
		if(memberUseControl!=null)
			memberUseControl.SetSelectMember(index);
	}
	
	/// <summary>
	/// Ignored after game over. Otherwise it stops movement, shows the boss warning and switches to
	/// boss music, and backAction runs from the warning's callback when it is non-null.
	/// </summary>
	public void SetShowBossCome(ChapterBossEnum bossEnum, System.Action backAction)
	{
		if(Data.self.isGameOver)return;
		Data.self.CurPlayer.SetControlMove (false, false);
		self.BossComePanel.SetShow (bossEnum, () => {
			if (backAction != null)
				backAction ();
		});
		SoundEffectMgr.self.SetPlayBgAC(UiMgr.self.BossBgAudio);
	}
	
	public void stopGame()
	{
		// Pausing is refused during a chapter win sequence, during active teaching, with the stop
		// panel already open, outside a run, with input locked, when the CameraMgr camera depth is
		// not -1, or while car 5 is using its skill.
		if(beGameWinAni) return;
		if(PanelTeach.self.teachEnum!=TeachEnum.invalid)
			return;

		if(stopPanel.gameObject.activeSelf)
		{
			return;
		}

		if(!beGameIn) return;

		if(Data.self.beBtnDisable) return;

		if(CameraMgr.self!=null&&CameraMgr.self.thisCamera.depth!=-1f)
			return;

			if(Data.self.IsPlayerInSkill&&Data.self.CurPlayer.curType==RoleType.T_Car&&Data.self.CurPlayer.id==5)
			{
				return;
			}


			// Pause order: flag, click sound, joystick release, stop panel, time scale, then
			// muting when all sound is on, the SDK pause call and an ad request with argument 5.
			beStopGame = true;

			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
			SetJoySticMove();
			stopPanel.gameObject.SetActive(true);
			TimeScale.SetPause(true);
		if(SoundEffectMgr.self.beAllSoundPlay){
			SoundEffectMgr.self.SetBgAudioVolume(0f);
			SoundEffectMgr.self.SetSpeakAudioVolume(0f);
			SoundSpecialEffectMgr.instance.SetSpecialEffectAudioVolume(0f);
		}

		LSDKManager.Instance.sdkInstance.OnGamePause();

		ADManager.instance.OpenScreenAdvertisement(5);
	}

	/// <summary>
	/// Mirrors stopGame: clears the flag, hides the panel, unpauses and sets volumes back to 1 when
	/// all sound is on.
	/// </summary>
	public void continueGame()
	{
		beStopGame = false;
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		stopPanel.gameObject.SetActive(false);
		TimeScale.SetPause(false);
		if (SoundEffectMgr.self.beAllSoundPlay) {
			SoundEffectMgr.self.SetBgAudioVolume(1f);
			SoundEffectMgr.self.SetSpeakAudioVolume(1f);
			SoundSpecialEffectMgr.instance.SetSpecialEffectAudioVolume(1f);
		}
	}

	/// <summary>
	/// Only plays the click sound and shows backMainMenuTip.
	/// </summary>
	public void reStartGame()
	{		
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		backMainMenuTip.gameObject.SetActive(true);
	}
	
	public void GoBackCapter()
	{
		
		StartCoroutine (StartGoBackCapter ());
	}

	/// <summary>
	/// Leaves the run: restores volumes, stops game sounds and loop audio, clears beGameIn so
	/// pausing is refused, marks the game over and hides both pools. It then loads the Clear scene
	/// behind the loading panel, waits for it, disables this panel and opens the carport and tank
	/// selection.
	/// </summary>
	IEnumerator StartGoBackCapter()
	{
		if(SoundEffectMgr.self.beAllSoundPlay){
			SoundEffectMgr.self.SetBgAudioVolume(1f);
			SoundEffectMgr.self.SetSpeakAudioVolume(1f);
			SoundSpecialEffectMgr.instance.SetSpecialEffectAudioVolume(1f);
		}
		SoundSpecialEffectMgr.instance.SetCloseAllAC(AudioClipScene.Game);
		
		beGameIn=false;
		
		SoundEffectMgr.self.SetLoopAudioStop ();
		SoundEffectMgr.self.loopaudio.volume=0f;
		ChapterMgr.self.GameStart = false;
		Data.self.isGameOver=true;
		
		Data.self.objectPool.SetHideAll();
		Data.self.uiPool.SetHideAll();
		
		UiMgr.self.panelLoading.openPanel();
		SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
		Coroutine LoadCoroutine= StartCoroutine (UiMgr.self.panelLoading.StartLoadScene ("Clear"));
		
		yield return LoadCoroutine;
		gameObject.SetActive(false);
		PanelCarport.self.gameObject.SetActive(true);
		PanelCarport.self.ShowDriver(true,false);
		PanelSelectTank.SetPushRole();
		PanelCarport.self.ShowDriver(true,false);
		PanelSelectTank.OpenPanel (false,false,false);
	}
	
	//武器
	public void setWeapon()
	{
		// Cycles weaponI through 0 to 4 and back to 0.
		if(weaponI>=4)
		{
			weaponI=0;
		}else{
			weaponI++;
		}
		
	}
	
	public void AttackBtnDown()
	{
		// Also ends the attack teaching step.
		isAttackBtnDown = true;
		PanelTeach.self.SetEndTeach(TeachEnum.Teach_Attack);
	}
	public void AttackBtnUp()
	{
		isAttackBtnDown = false;
	}

	public void SetJoySticMove(){
		if(moveControl != null){
			moveControl.SetEndMove();
		}
	}

	public void setStartTaskAni()
	{
		// Shows the start task animation once per enable.
		if(beHasShowStartTask)
		{
			return;
		}
		beHasShowStartTask = true;
		taskShow.setStartTask ();
	}
	public void showAnimalWavesNear (int wavenums,int maxwave)
	{
		taskShow.showAnimalWavesNear (wavenums,maxwave);
	}

	public void showHitAni(HitAniType aniType,AudioClip audioClip)
	{
		// Hit animations and their sound are skipped after game over.
		if(Data.self.isGameOver) return;
		gameDoubleHit.showHitAni (aniType);
		SoundEffectMgr.self.SetPlayEffectAC (audioClip);
	}

	public void showGoRightAni(bool show)
	{
		goRightAni.showGoRight (show);
	}
	
	/// <summary>
	/// The flag makes a chapter's win sequence run once, and also blocks pausing from then on;
	/// each endless wave wins again.
	/// </summary>
	public void showGameWin()
	{
		if (beGameWinAni)
			return;
		beGameWinAni = !Data.self.endlessMode;

		// Marks the win, updates role HP, locks input and plays the task win animation, then stops
		// both the chapter and player control.
		Data.self.isGameWin = true;
		Data.self.UpdateGamePlayRoleHp();
		Data.self.beBtnDisable=true;

		taskShow.showGameWinAni();

		//给 moveCOntrol 摇杆传递 停止信号
		SetJoySticMove ();
		ChapterMgr.self.GameStart = false;
		Data.self.CurPlayer.IsDisControl = true;

		goRightAni.gameObject.SetActive (false);

        // SetTarget runs only when taskTopShow has a TopTaskShow.
        if (taskTopShow != null && taskTopShow.GetComponent<TopTaskShow>())
        {
            taskTopShow.GetComponent<TopTaskShow>().SetTarget();
        }
	}

	/// <summary>
	/// Waits 1 second through Tool.SetCoroutine before binding the bar. Endless mode splits the
	/// total into tenths, so AllMaxHp 5000 gives 500 per layer and full HP shows 10 layers.
	/// </summary>
	public void showBossHp(Enemy enemy,int maxHpItem,int AllMaxHp,ChapterBossEnum bossEnum)
	{
		Tool.SetCoroutine (this, () => {
			if(Data.self.endlessMode)
			{
				bossHp.SetBossHpInit(enemy,AllMaxHp/10 ,AllMaxHp,bossEnum);
			}else{
				bossHp.SetBossHpInit(enemy,maxHpItem ,AllMaxHp,bossEnum);
			}
		}, 1f);
	}

	/// <summary>
	/// Idle time counted toward the move hint; it resets only when SetFreeTeachClose closes a hint
	/// that is showing.
	/// </summary>
	private float freeTeachDelayTime = 0f;
	private bool beShowFreeTeach = false;
	/// <summary>
	/// In chapter index 0, once 5 seconds of unclicked play have added up with no teaching active,
	/// a finger hint points at the right move flag. Attack mode, a chapter that is not running, a
	/// win or a click closes it. The timer is not cleared before the hint shows, so 3 idle seconds,
	/// a click and then 2.1 more idle seconds also show it.
	/// </summary>
	void showFreeTeach()
	{
		if (Data.self.isAttackMode || !ChapterMgr.self.GameStart || Data.self.isGameWin || moveControl.isClick) 
		{
			SetFreeTeachClose();
			return;
		}
			
		if(PanelTeach.bePanelActive()||PanelTeach.self.teachEnum!=TeachEnum.invalid)
			return;

		if (beShowFreeTeach)
			return;

		if (Data.self.selectChapterI != 0)
			return;


		if (!beShowFreeTeach)
		{
			freeTeachDelayTime += Time.deltaTime;
		}
		if (freeTeachDelayTime > 5f)
		{
			beShowFreeTeach = true;
			PanelTeach.self.SetFreeTeach (moveControl.rightFlag.transform, Vector3.zero, true, TeachFingerDic.F_RightDown);
		}
	}

	public void SetFreeTeachClose()
	{
		if (!beShowFreeTeach)
			return;
		beShowFreeTeach = false;
		freeTeachDelayTime = 0f;
		PanelTeach.self.SetFreeTeach (null, Vector3.zero, false, TeachFingerDic.F_RightDown);
	}

	//飞行射击界面对象
	public void SetFlyPanel(bool befly)
	{
		// Switches to the flight layout: the fly panel, top task and pause button turn on and the
		// normal panel turns off.
		flyShootPanel.SetActive (true);
		nomalPanel.SetActive (false);
		taskTopShow.SetActive (true);
		pauseObj.SetActive (true);

	}

	/// <summary>
	/// Forwards to the FlyRunPanel on flyShootPanel, if one is assigned.
	/// </summary>
	public void SetFlyStart()
	{
		if(flyShootPanel)
		{
			flyShootPanel.GetComponent<FlyRunPanel>().SetShowFlyStart();
		}
	}

	public void SetFlyBossComeWarn()
	{
		if(flyShootPanel)
		{
			flyShootPanel.GetComponent<FlyRunPanel>().SetShowBossComeWarn();
		}
	}

	public void SetStartGame()
	{
		// Runs once per enable, since OnEnable resets isTeach.
		if(isTeach)
		{
			return;
		}


		isTeach=true;
		ChapterMgr.self.GameStart = true;
		Data.self.CurPlayer.IsDisControl = true;
		Data.self.beBtnDisable=true;
		beDoUIAniOver = false;
		// When no opening story dialog opens, the UI intro animation starts at once. Input stays
		// locked in both cases until Update sees doUiAniMgr finish.
		if(!PanelStoryDialog.OpenPanel(Data.self.selectChapterI,DialogPath.关卡开始) )
		{
			if(doUiAniMgr)
			{
				doUiAniMgr.SetDoAni();
			}
		}
	}

	public void SetPanelShow(bool show)
	{
		if(!show)
		{
			// Hides the panel by shifting it 1000 units right. Each further false call shifts it
			// again, so two give 2000, and true restores the saved position.
			transform.localPosition += new Vector3(1000,0,0);
		}else
		{
			transform.localPosition =  initLocalPos;
		}
	}




    /// <summary>
    /// Rabbits currently asking for help, kept without duplicates; rabbitHelpAni shows while any
    /// remain.
    /// </summary>
    List<GameObject> rabbitList = new List<GameObject>();
    public GameObject rabbitHelpAni;
	/// <summary>
	/// Run from OnEnable, so each run starts with no rabbits and the animation hidden.
	/// </summary>
	public void SetShowRabbitHelpAniInit()
	{
		rabbitList.Clear();
		if(rabbitHelpAni)
		{
			rabbitHelpAni.SetActive(false);
		}
	}
    /// <summary>
    /// Adds or removes the rabbit, then keeps the animation active exactly while the list is
    /// non-empty, touching it only when that changes.
    /// </summary>
    public void SetShowRabbitHelpAni(GameObject rabbit, bool beShow)
    {

        if (beShow)
        {
            if (!rabbitList.Contains(rabbit))
            {
                rabbitList.Add(rabbit);
            }
        }
        else if (rabbitList.Contains(rabbit))
        {
            rabbitList.Remove(rabbit);
        }

        if (rabbitList.Count > 0)
        {
            if (rabbitHelpAni&&!rabbitHelpAni.activeSelf)
            {
                rabbitHelpAni.SetActive(true);
            }
            
        }else if (rabbitHelpAni&&rabbitHelpAni.activeSelf)
        {
            rabbitHelpAni.SetActive(false);
        }
    }
}
