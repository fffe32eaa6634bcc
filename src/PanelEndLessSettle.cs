/*
 * Endless-mode results screen. Opening it pauses time, hides every section and loads the endless
 * reward counts. A coroutine then reveals the sections in turn: background, targets, a counting-up
 * distance, staggered rewards, the continue button, and finally the role showcase with its sort
 * and cost buttons. The counting coroutines only change the distance field, which Update copies to
 * the display each frame. Buttons do nothing until canClick turns true at the end of the reveal.
 * Either exit loads the "Clear" scene behind a loading panel, then opens the chapter map or the
 * tank selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 无尽模式结算面板
/// </summary>
public class PanelEndLessSettle : MonoBehaviour
{
    public const string panelName = "PanelEndLessSettle";
    /// <summary>
    /// Cached instance that OpenPanel fills on first use; bePanelActive and OpenPanel both read it.
    /// </summary>
    public static PanelEndLessSettle self;

    /// <summary>
    /// 距离“米”标志
    /// </summary>
    [CNName("距离米", false)]
    public Transform LabelDistanceTF;

    /// <summary>
    /// 距离
    /// </summary>
    [CNName("距离", false)]
    public SpriteNumber endLessDistance;

    /// <summary>
    /// 距离数值每次跳动次数
    /// </summary>
    [CNName("距离数跳动次数", false)]
    public float distanceAniTM;

    /// <summary>
    /// 距离数值跳动间隔
    /// </summary>
    [CNName("距离数跳动间隔", false)]
    public float distanceAniDelay;

    /// <summary>
    /// 背景标志
    /// </summary>
    public Transform panel_bgTF;

    /// <summary>
    /// 目标
    /// </summary>
    [CNName("目标", false)]
    public SettleTarget settleTarget;

    /// <summary>
    /// 奖励
    /// </summary>
    [CNName("奖励", false)]
    public SettleReward settleReward;

    /// <summary>
    /// 商品上下排序控制
    /// </summary>
    public SortCompent sortCompent;

    /// <summary>
    /// 按钮控制
    /// </summary>
    public SettleBtnContrl settleBtnContrl;

    /// <summary>
    /// 角色展示标志
    /// </summary>
    public Transform roleShowTF;

    /// <summary>
    /// 角色展示（坦克）
    /// </summary>
    public ShowTanks showTanks;

    /// <summary>
    /// 角色展示（飞机）
    /// </summary>
    public ShowPlanes showPlanes;

    /// <summary>
    /// “再来一局”按钮
    /// </summary>
    public Transform btnNextTF;

    /// <summary>
    /// "下一关"标志
    /// </summary>
    public Transform nextLevelTF;

    /// <summary>
    /// 炮弹标志
    /// </summary>
    public Transform partilceTF;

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
    /// 是否可以点击了
    /// </summary>
    [System.NonSerialized]
    public bool canClick;

    /// <summary>
    /// 飞行距离
    /// </summary>
    private float distance;

    /// <summary>
    /// 界面是否已显示
    /// </summary>
    public static bool bePanelActive()
    {
        // Returns false both before the panel was ever fetched and while it is hidden.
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
            // The first call fetches the panel from UiMgr. GetPanel must return it here, because
            // self is used right after even when tf is null.
            Transform tf = UiMgr.self.GetPanel(panelName, 1);
            if (tf)
            {
                self = tf.GetComponent<PanelEndLessSettle>();
            }
        }
        self.openPanel();
    }

    private void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(this.gameObject);
        // Game time stays paused while the screen is open; OnDisable resumes it.
        TimeScale.SetPause(true);

        // Registers the back-key action. OnDisable removes the last entry, so this relies on
        // panels being enabled and disabled in stack order.
        UiMgr.self.PanelAction.Add(() =>
        {
            BtnNext();
        });     // 发送返回事件

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Settle_Success);
    }

    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        TimeScale.SetPause(false);

        //* Android返回键事件
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Copied every frame so the shown number follows distance while DistanceAni raises it.
        endLessDistance.setNumber(distance);
    }

    public void openPanel()
    {
        GamePanel.self.SetJoySticMove();

        gameObject.SetActive(true);

        Data.self.UpdateGamePlayRoleHp();
        // Must run before the log call below, since it fills settleReward.gameItems and the first
        // count is logged.
        initPanelAni();

        //Log日志
        Logment.GetInstance.SetDeathLog(true, settleReward.gameItems[0].itemNum, 0);

        StartCoroutine(showPanelAni());
    }

    /// <summary>
    /// Hides every section, zeroes the distance, loads the endless reward counts into settleReward
    /// and blocks clicks until showPanelAni finishes.
    /// </summary>
    private void initPanelAni()
    {
        LabelDistanceTF.gameObject.SetActive(false);
        endLessDistance.setNumber(0);
        panel_bgTF.gameObject.SetActive(false);
        settleTarget.gameObject.SetActive(false);

        settleReward.gameObject.SetActive(false);
        settleReward.GetRewardDataOnEndLess();


        sortCompent.gameObject.SetActive(false);
        settleBtnContrl.gameObject.SetActive(false);
        roleShowTF.gameObject.SetActive(false);
        btnNextTF.gameObject.SetActive(false);
        partilceTF.gameObject.SetActive(false);


        canClick = false;
    }

    /// <summary>
    /// Reveals the sections one after another with fixed pauses. The wait after the reward block
    /// uses the stagger length from showDetials; for example, three non-empty rewards return 0.45
    /// s.
    /// </summary>
    private IEnumerator showPanelAni()
    {
        panel_bgTF.gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.4f));

        settleTarget.gameObject.SetActive(true);
        settleTarget.showSettleTarget(true, true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));

        // The count started here runs on its own coroutine, while the fixed one-second wait after
        // it doesn't track when the count ends.
        LabelDistanceTF.gameObject.SetActive(true);
        // 距离跳动
        ShowMoveDistance();
        //等待数字跳动结束
        yield return StartCoroutine(Data.self.GameDelayTime(1f));

        settleReward.gameObject.SetActive(true);
        float delayT = settleReward.showDetials();
        yield return StartCoroutine(Data.self.GameDelayTime(delayT));

        btnNextTF.gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));

        sortCompent.gameObject.SetActive(true);
        settleBtnContrl.gameObject.SetActive(true);
        roleShowTF.gameObject.SetActive(true);
        showSettlePushPay();            //角色显示

        partilceTF.gameObject.SetActive(true);
        // Buttons respond only from this point.
        canClick = true;
        ShowPushGift();
    }

    /// <summary>
    /// 显示移动距离（数字递增的过程）
    /// </summary>
    private void ShowMoveDistance()
    {
        distance = 0f;

        // The step per tick is the total divided by distanceAniTM, raised to at least 1. A
        // distance of 500 over 20 ticks gives 25 per tick, while 10 over 20 gives 0.5, which is
        // raised to 1, so it takes 10 ticks.
        float addDis = EndLessModeMgr.Instance.moveDistance / distanceAniTM;
        if (addDis < 1)
        {
            addDis = 1;
        }
        StartCoroutine(DistanceAni(addDis));
    }

    /// <summary>
    /// 记录飞行距离
    /// </summary>
    private IEnumerator DistanceAni(float addDis)
    {
        // Each call waits distanceAniDelay, adds one step and plays the score sound. It then
        // chains another call, or sets the exact total once the step reaches or passes it. For
        // example, 500 in steps of 30 overshoots to 510 on the 17th tick and is set back to 500.
        yield return StartCoroutine(Data.self.GameDelayTime(distanceAniDelay));
        distance += addDis;

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Score);
        if (distance < EndLessModeMgr.Instance.moveDistance)
        {
            StartCoroutine(DistanceAni(addDis));

        }
        else
        {
            distance = EndLessModeMgr.Instance.moveDistance;
        }
    }

    public void BtnNext()
    {
        // Ignored until the reveal has finished; the back key also arrives here through the action
        // added in OnEnable.
        if (!canClick)
        {
            return;
        }
        // Hides any teaching finger before leaving.
        PanelTeach.GetPanel().SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);

        GamePanel.self.gameObject.SetActive(false);
        // true sends the player to the chapter map after the scene load.
        StartCoroutine(StartGoBackCapter(true));
    }

    public void BtnBack()
    {
        if (!canClick)
        {
            return;
        }
        PanelTeach.GetPanel().SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);

        GamePanel.self.gameObject.SetActive(false);
        // false returns to tank selection after the scene load.
        StartCoroutine(StartGoBackCapter(false));
    }

    /// <summary>
    /// Vip按钮点击
    /// </summary>
    public void BtnVip()
    {
        PanelVip.OpenPanel(PanelVip.VIPShowType.全部, false, null);
    }

    /// <summary>
    /// 黑屏，加载场景
    /// </summary>
    private IEnumerator StartGoBackCapter(bool next)
    {
        // Marks the game over and hides all pooled objects before the loading panel covers the
        // screen.
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();

        UiMgr.self.panelLoading.openPanel();
        SoundEffectMgr.self.SetLoopAudioStop();
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));
        // This panel stays active until the scene load coroutine completes, then hides itself,
        // which also lifts the pause through OnDisable.
        yield return LoadCoroutine;

        this.gameObject.SetActive(false);

        if (next)
        {
            //显示地图-检测解锁关卡
            PanelSelectChapter.OpenPanel();
            //显示出可以解锁的第二条目标(移动距离目标)
            PanelLevelGoalEndLess.OpenPanel();
        }
        else
        {
            PanelSelectTank.self.openPanel(false, false, false);
        }
    }

    /// <summary>
    /// 内容面板 - 显示结算推送
    /// </summary>
    public void showSettlePushPay()
    {
        // If the settled role is already at its max level, the showcase switches to the currently
        // selected tank, or the current car for any other role type. The resulting index is then
        // passed to the role view, the sort block and the cost buttons.
        if (roleType == RoleType.T_Tank)
        {
            if (GameDataSave.GetLevel(roleType, roleI) >= RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI))
            {
                roleI = Data.self.curPlayerI;
            }
            showTanks.gameObject.SetActive(true);
            showPlanes.gameObject.SetActive(false);
            showTanks.showTanks(roleI);
        }
        else
        {
            if (GameDataSave.GetLevel(roleType, roleI) >= RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI))
            {
                roleI = Data.self.curCarI;
            }
            showTanks.gameObject.SetActive(false);
            showPlanes.gameObject.SetActive(true);
            showPlanes.showPlanes(roleI);
        }
        sortCompent.showSort(roleType, roleI);
        settleBtnContrl.showSettleBtn(roleType, roleI, true);
    }

    #region 推送礼包

    /// <summary>
    /// 结算后有概率出推送礼包
    /// </summary>
    private void ShowPushGift()
    {
        // Whether a gift actually appears is decided inside ShowGiftBox.
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.结算界面);
    }

    #endregion
}
