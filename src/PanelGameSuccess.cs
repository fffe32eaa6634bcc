/*
 * Victory screen for a chapter. OpenPanel may first hand over to an end-of-chapter story dialog;
 * otherwise openPanel grants rewards, advances progress, keeps the best star count and schedules
 * the reveal. Update starts the reveal coroutine through the bePanelAni flag. The reveal shows
 * title and stars, targets, staggered rewards, the next and double-reward buttons and the push
 * block, then enables clicks. Clicks go through PanelBase to OnButtonClick: the next button loads
 * the "Clear" scene and opens the garage, and the video button doubles the reward once per chapter
 * after an ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏结算 - 偏胜利
/// </summary>
public class PanelGameSuccess : PanelBase
{
    public const string panelName = "PanelSuccess";
    public static PanelGameSuccess self;

    /// <summary>
    /// 过关标志
    /// </summary>
    public Transform titleTF;

    /// <summary>
    /// 关卡星级动画器
    /// </summary>
    public SettleStars settleStars;

    /// <summary>
    /// 背景标志
    /// </summary>
    public Transform panel_bgTF;

    /// <summary>
    /// 目标
    /// </summary>
    public SettleTarget settleTarget;

    /// <summary>
    /// 奖励
    /// </summary>
    public SettleReward settleReward;

    /// <summary>
    /// 推送控制器
    /// </summary>
    public GoalPush pushControl;

    /// <summary>
    /// 炮弹标志
    /// </summary>
    public Transform partilceTF;

    /// <summary>
    /// "下一关"标志
    /// </summary>
    public Text nextLevelTF;

    //解锁按钮
    public GameObject btnUnLock;

    //升级按钮
    public GameObject btnUpLV;

    //维修按钮
    public GameObject btnRepair;

    //下一关按钮
    public GameObject btnNext;

    //双倍获取奖励
    public GameObject btnVideo;

    /// <summary>
    /// 结算角色类型
    /// </summary>
    private RoleType roleType;

    /// <summary>
    /// 结算角色索引
    /// </summary>
    private int roleI;

    /// <summary>
    /// 对应关卡目标的星星数
    /// </summary>
    private int levelTargetStars;

    /// <summary>
    /// 界面动画是否开始
    /// </summary>
    private bool bePanelAni;

    /// <summary>
    /// 界面动画结束
    /// </summary>
    private bool bePanelAniOver;

    /// <summary>
    /// 界面是否已显示
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel()
    {
        // When a story dialog opens for this chapter's end, this call doesn't open the victory
        // screen.
        if (PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.关卡结束))
        {
            return;
        }

        if (self == null)
        {
            Transform tf = UiMgr.self.GetPanel(panelName, 1);
            if (tf)
            {
                self = tf.GetComponent<PanelGameSuccess>();
            }
        }

        SoundEffectMgr.self.SetLoopAudioStop();
        self.openPanel();
        // The dialog flag is saved only on the path where no dialog took over.
        StoryDialogMgr.self.SaveDialogFlag();
    }

    /// <summary>
    /// 添加按钮事件
    /// </summary>
    private void Awake()
    {
        AddEventListener(new GameObject[] { btnUnLock, btnUpLV, btnRepair, btnNext, btnVideo });
    }

    private void OnEnable()
    {
        // Time stays paused while the screen is up, and OnDisable resumes it.
        TimeScale.SetPause(true);
        UiMgr.self.uiCanvas_BG.SetInit();
        UiMgr.self.uiCanvas_UP.SetInit();
    }

    private void OnDisable()
    {
        TimeScale.SetPause(false);
    }

    // Update is called once per frame
    void Update()
    {
        // openPanel only raises the flag; the reveal coroutine starts here on the next Update,
        // once the object is active.
        if (bePanelAni)
        {
            bePanelAni = false;
            StartCoroutine(showPanelAni());
        }
    }

    public void openPanel()
    {
        Data.self.beBtnDisable = false;
        GamePanel.self.SetPanelShow(false);
        GamePanel.self.SetJoySticMove();

        gameObject.SetActive(true);
        Data.self.UpdateGamePlayRoleHp();
        // Rewards and progress are applied when the panel opens, before any animation runs.
        updateGameData();

        // initPanelAni also sets bePanelAni, which Update turns into the reveal.
        initPanelAni();

        //Log日志
        Logment.GetInstance.SetDeathLog(true, settleReward.gameItems[0].itemNum);

        // 战斗教学次数重置
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Move, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Attack, -2);
    }

    private void updateGameData()
    {
        // Grants the chapter rewards to the inventory.
        settleReward.GetRewardData();

        // Progress advances only when the played chapter comes right after the last passed one.
        // With 3 passed, winning chapter 4 makes it 4, while replaying chapter 2 changes nothing.
        if (Data.self.selectChapterI == GameDataSave.GetPassChapterI() + 1)
        {
            GameDataSave.AddPassChapterI(1, false);
        }

        // The best star count is kept: a stored 2 and a new 3 give 3, while a stored 3 and a new 1
        // stay at 3. The stars are saved either way.
        levelTargetStars = settleTarget.getSettleTarget(true);
        if (levelTargetStars > Data.self.chapterStars[Data.self.selectChapterI])
        {
            Data.self.chapterStars[Data.self.selectChapterI] = levelTargetStars;
        }
        GameDataSave.SaveChapterStars();
    }

    private void initPanelAni()
    {
        titleTF.gameObject.SetActive(false);
        settleStars.gameObject.SetActive(false);
        panel_bgTF.gameObject.SetActive(false);
        settleTarget.gameObject.SetActive(false);
        settleReward.gameObject.SetActive(false);
        pushControl.sortCompent.gameObject.SetActive(false);
        pushControl.pushBtnContrl.gameObject.SetActive(false);
        pushControl.roleUIShow.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(false);
        partilceTF.gameObject.SetActive(false);
        btnVideo.SetActive(false);

        bePanelAni = true;
        bePanelAniOver = false;
        canClick = false;

        // The button label reads 返回 instead of 下一关 when selectChapterI + 1 equals 25.
        if (Data.self.selectChapterI + 1 == 25)
        {
            nextLevelTF.text = "返回";
        }
        else
        {
            nextLevelTF.text = "下一关";
        }
    }

    private IEnumerator showPanelAni()
    {
        titleTF.gameObject.SetActive(true);
        settleStars.gameObject.SetActive(true);
        // The 1.5 s pause lets the stars finish before the rest appears.
        settleStars.showStars(levelTargetStars);
        // 星星好了后才会有新解锁的战车
        yield return StartCoroutine(Data.self.GameDelayTime(1.5f));

        panel_bgTF.gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.4f));

        settleTarget.gameObject.SetActive(true);
        settleTarget.showSettleTarget(true, false);
        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));

        settleReward.gameObject.SetActive(true);
        settleReward.showDetials();
        yield return StartCoroutine(Data.self.GameDelayTime(0.8f));

        btnNext.gameObject.SetActive(true);
        // The double-reward button is shown only when this chapter's double is still available and
        // the ad type for successful settlement is enabled.
        btnVideo.SetActive(ADManager.instance.CheckGameSuccessDouble(Data.self.selectChapterI) && ADManager.instance.GetADType(PushType.成功结算)); 
        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));

        pushControl.sortCompent.gameObject.SetActive(true);
        pushControl.pushBtnContrl.gameObject.SetActive(true);
        pushControl.roleUIShow.gameObject.SetActive(true);

        pushControl.showPushDetails();

        partilceTF.gameObject.SetActive(true);
        bePanelAniOver = true;
        // Clicks take effect only from here.
        canClick = true;

        //“教学2-2”游戏战斗第一关结算页面中
        if (GameDataSave.GetPassChapterI() + 1 == 1 && Data.self.selectChapterI == 0)
        {
            // The teaching finger points at the next button only when the saved pass index is 0
            // and chapter 0 was played.
            PanelTeach.GetPanel().SetFreeTeach(btnNext.transform, Vector3.zero, true, TeachFingerDic.F_LeftDown);
        }

        //显示礼包显示
        ShowPushGift();
    }

    #region 按钮点击

    /// <summary>
    /// 按钮事件
    /// </summary>
    override protected void OnButtonClick(GameObject go)
    {
        // This gate covers every listed button, so nothing reacts during the reveal or after
        // BtnBack.
        if (!canClick)
        {
            return;
        }
        //播放按钮音效
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnNext)
        {
            BtnBack();
        }
        else if (go == btnUnLock)
        {
            pushControl.pushBtnContrl.BtnUnLock();
        }
        else if (go == btnUpLV)
        {
            pushControl.pushBtnContrl.BtnUpLv();
        }
        else if (go == btnRepair)
        {
            pushControl.pushBtnContrl.BtnRepair();
        }
        else if (go == btnVideo)
        {
            // Checked again at click time. The callback runs after the video: it doubles the
            // reward, records the double for this chapter and hides the button.
            if (ADManager.instance.CheckGameSuccessDouble(Data.self.selectChapterI))
            {
                ADManager.instance.SetWatchVideo(ADSite.结算, delegate ()
                {
                    settleReward.SetRewardDouble();
                    UiMgr.self.panelShowTips.ShowWordTips("由于您观看了视频，领取双倍奖励！");
                    ADManager.instance.SetGameSuccessDouble(Data.self.selectChapterI);
                    btnVideo.SetActive(false);
                });
            }
        }
    }

    /// <summary>
    /// 点击关闭后隐藏面板
    /// </summary>
    override public void BtnBack()
    {
        SoundSpecialEffectMgr.instance.SetCloseAllAC(AudioClipScene.Game);
        AldeniaManager.GetInstance.SendPageLog(false, "下一关按钮", "下一关");

        //隐藏导师桌标
        PanelTeach.GetPanel().SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);

        GamePanel.self.gameObject.SetActive(false);

        StartCoroutine(StartGoBackCapter());

        // Blocks further clicks while the scene loads.
        canClick = false;
    }

    /// <summary>
    /// Vip按钮点击
    /// </summary>
    public void BtnVip()
    {
        PanelVip.OpenPanel(PanelVip.VIPShowType.全部, false, null);
    }

    #endregion

    /// <summary>
    /// 黑屏，加载场景
    /// </summary>
    private IEnumerator StartGoBackCapter()
    {
        // Sets the game-over flag and hides pooled objects, then shows the loading panel, switches
        // to menu music and loads the "Clear" scene.
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();

        UiMgr.self.panelLoading.openPanel();
        SoundEffectMgr.self.SetLoopAudioStop();
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));
        yield return LoadCoroutine;
        // Hidden only after loading finishes, which also lifts the pause through OnDisable.
        this.gameObject.SetActive(false);

        PanelCarport.self.gameObject.SetActive(true);

        //显示车库场景角色
        PanelCarport.self.ShowDriver(true, false);
        //汽车页面
        PanelSelectTank.SetPushRole();
        PanelCarport.self.ShowDriver(true, false);
        PanelSelectTank.OpenPanel(false, false, false, 0f);
    }

    #region 推送礼包

    /// <summary>
    /// 结算后有概率出推送礼包
    /// </summary>
    void ShowPushGift()
    {
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.结算界面);
    }

    #endregion
}
