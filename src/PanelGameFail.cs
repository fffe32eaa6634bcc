/*
 * Defeat screen for a chapter run. Opening it hides the game HUD, pauses time, shows the targets
 * in failure mode and the push block, logs the death and resets the move and attack teaching
 * counters. Its four buttons are routed through PanelBase's listener to OnButtonClick, which
 * either forwards to the push block's cost buttons or starts the return path. Returning hides
 * pooled objects, loads the "Clear" scene behind the loading panel, unpauses through exitPanel and
 * opens the garage with tank selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏结算 - 失败
/// </summary>
public class PanelGameFail : PanelBase
{
    public const string panelName = "PanelFail";
    public static PanelGameFail self;

    /// <summary>
    /// 目标
    /// </summary>
    public SettleTarget settleTarget;

    /// <summary>
    /// 推送控制器
    /// </summary>
    public GoalPush pushControl;

    /// <summary>
    /// 解锁按钮
    /// </summary>
    public GameObject btnUnLock;

    /// <summary>
    /// 升级按钮
    /// </summary>
    public GameObject btnUpLV;

    /// <summary>
    /// 维修按钮
    /// </summary>
    public GameObject btnRepair;

    /// <summary>
    /// 下一关按钮
    /// </summary>
    public GameObject btnNext;

    /// <summary>
    /// 结算角色类型
    /// </summary>
    private RoleType roleType;

    /// <summary>
    /// 结算角色索引
    /// </summary>
    private int roleI;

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
        if (self == null)
        {
            // Fetched from UiMgr on first use. OnDestroy clears self, so a destroyed panel is
            // fetched again next time.
            Transform tf = UiMgr.self.GetPanel(panelName, 1);
            if (tf)
            {
                self = tf.GetComponent<PanelGameFail>();
            }
        }

        // Stops looping audio before the panel appears.
        SoundEffectMgr.self.SetLoopAudioStop();
        self.openPanel();
    }

    /// <summary>
    /// 添加按钮事件
    /// </summary>
    private void Awake()
    {
        AddEventListener(new GameObject[] { btnUnLock, btnUpLV, btnRepair, btnNext });
    }

    private void OnDestroy()
    {
        self = null;
    }

    public void openPanel()
    {
        GamePanel.self.SetPanelShow(false);
        TimeScale.SetPause(true);
        GamePanel.self.SetJoySticMove();

        gameObject.SetActive(true);
        // Marks the chapter as no longer running.
        ChapterMgr.self.GameStart = false;

        settleTarget.showSettleTarget(false, false);
        showDetials();

        Data.self.UpdateGamePlayRoleHp();

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Settle_Fail);
        //Log日志
        Logment.GetInstance.SetDeathLog(false, 0);

        //推送礼包概率显示
        ShowPushGift();

        // Both teaching counters are set to -2, the same value the success screen uses.
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Move, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Attack, -2);
    }

    public void exitPanel()
    {
        this.gameObject.SetActive(false);
        // Undoes the pause from openPanel; the return coroutine calls this only after the scene
        // load.
        TimeScale.SetPause(false);
    }

    #region 推送礼包

    /// <summary>
    /// 结算后有概率出推送礼包
    /// </summary>
    private void ShowPushGift()
    {
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.结算界面);
    }

    #endregion

    public void showDetials()
    {
        pushControl.showPushDetails();
    }

    #region 按钮点击

    /// <summary>
    /// 按钮事件
    /// </summary>
    override protected void OnButtonClick(GameObject go)
    {
        //播放按钮音效
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        // btnNext acts as the retry button here and goes through BtnBack.
        if (go == btnNext)
        {
            BtnBack();
        }
        else if (go == btnUnLock)
        {
            pushControl.pushBtnContrl.BtnUnLock();
        }
        else if (go == btnUpLV.gameObject)
        {
            pushControl.pushBtnContrl.BtnUpLv();
        }
        else if (go == btnRepair)
        {
            pushControl.pushBtnContrl.BtnRepair();
        }
    }

    /// <summary>
    /// Vip按钮点击
    /// </summary>
    public void BtnVip()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "VIP按钮", "VIP");
        PanelVip.OpenPanel(PanelVip.VIPShowType.全部, false, null);
    }

    /// <summary>
    /// 点击关闭后隐藏面板
    /// </summary>
    override public void BtnBack()
    {
        // Silences game-scene audio, logs the retry tap, hides the HUD and starts the scene
        // return.
        SoundSpecialEffectMgr.instance.SetCloseAllAC(AudioClipScene.Game);
        AldeniaManager.GetInstance.SendPageLog(false, "再来一次按钮", "再来一次");

        GamePanel.self.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter());
    }


    #endregion


    /// <summary>
    /// 黑屏，加载场景
    /// </summary>
    private IEnumerator StartGoBackCapter()
    {
        SoundEffectMgr.self.SetLoopAudioStop();
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();

        UiMgr.self.panelLoading.openPanel();
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));
        yield return LoadCoroutine;

        exitPanel();
        // The garage is shown first, then the push role is set, and tank selection opens with all
        // flags off and zero delay.
        PanelCarport.self.gameObject.SetActive(true);

        //显示车库场景角色
        PanelCarport.self.ShowDriver(true, false);
        //汽车页面
        PanelSelectTank.SetPushRole();
        PanelCarport.self.ShowDriver(true, false);
        PanelSelectTank.OpenPanel(false, false, false, 0f);
    }
}
