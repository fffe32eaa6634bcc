/*
 * Runs tutorial steps. OpenPanel asks TeachMgr whether a step is due for the chapter; if one is,
 * SetTeachEnum shows its text box, pointing finger and highlight, may pause time, and may move a
 * real button under teachParent for the duration. The current step is held in teachEnum and ends
 * through SetEndTeach, which a click, a drag or a timer reaches; setHideTeach then records the use
 * with TeachMgr, returns any moved button to its parent, unpauses and hides the panel. Opening a
 * different step while one is showing closes the old one first. SetFreeTeach separately parents
 * the finger under any transform to point at something without opening a step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 新手教学
/// </summary>
public class PanelTeach : MonoBehaviour
{
    /// <summary>
    /// Singleton set in Awake, or found through UiMgr by GetPanel.
    /// </summary>
    public static PanelTeach self;
    public Transform teachP;
    public Transform teachParent;
    public Transform teachDialogLeft;
    public Text teachWordLeftTX;
    public Transform teachDialogRight;
    public Text teachWordRightTX;
    /// <summary>
    /// teachFingerTX is the finger root that gets shown, moved and reparented; teachFinger is the
    /// child whose rotation sets the pointing direction.
    /// </summary>
    public Transform teachFingerTX;
    public RectTransform teachFinger;
    public Transform teachLightTF;
    /// <summary>
    /// Click-to-continue button, shown only for time-limited steps.
    /// </summary>
    public Transform btnTeackTF;

    /// <summary>
    /// The step currently shown, or Teach_Null when none is. It is not serialized, so each instance
    /// starts at Teach_Null.
    /// </summary>
    [NonSerialized]
    public TeachEnum teachEnum = TeachEnum.Teach_Null;

    Image teachBG;
    /// <summary>
    /// True while a step's clickDelayTime is running; BtnTeach, SetDrag and SetEndDrag ignore input
    /// during that time.
    /// </summary>
    bool beClickDelay;
    public static string panelName = "PanelTeach";
    /// <summary>
    /// 新手教学面板是否激活
    /// </summary>
    /// <returns></returns>
    public static bool bePanelActive()
    {
        if (self == null || self.gameObject.activeSelf == false)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns the singleton, looking it up through UiMgr on first use.
    /// </summary>
    public static PanelTeach GetPanel()
    {
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName, 1);
            if (panel)
            {
                self = panel.GetComponent<PanelTeach>();
            }
        }
        return self;
    }
    /// <summary>
    /// 打开新手教学
    /// </summary>
    /// <param name="teachEnum"></param>
    /// <param name="teachBtn"></param>
    /// <returns></returns>
    public static bool OpenPanel(TeachEnum teachEnum, Transform teachBtn, int chapterI)
    {
        //直接开关 剧情跳过,故不弹新手教程
        if (Data.self.isDirectStart)
        {
            // In direct-start mode no tutorial is shown and false is returned.
            return false;
        }
        if (self == null)
        {
            self = GetPanel();
        }
        return self.SetTeachEnum(teachEnum, chapterI, teachBtn);
    }
    void Awake()
    {
        self = this;
        teachBG = teachP.GetComponent<Image>();
    }
    private void OnEnable()
    {
        // Registers the panel's depth on every enable; OnDisable removes it, so each open pairs
        // with a close.
        UiDepth.self.SetPanelDepthOrder(gameObject);
    }
    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
    }
    /// <summary>
    /// 初始化 新手教学
    /// </summary>
    public void InitTeach(TeachEnum teachenum)
    {
        beClickDelay = false;
        teachDialogLeft.gameObject.SetActive(false);
        teachDialogRight.gameObject.SetActive(false);
        if (GamePanel.bePanelActive())
        {
            GamePanel.self.SetJoySticMove();
            if (teachenum == TeachEnum.Teach_Move)
            {
                GamePanel.self.beTeachMove = true;
                GamePanel.self.doUiAniMgr.SetInit(true);
                Data.self.beBtnDisable = false;
                Data.self.CurPlayer.IsDisControl = false;
            }
            else if (teachenum == TeachEnum.Teach_Skill)
            {
                if (GamePanel.self.skillBtn)
                {
                    GamePanel.self.skillBtn.gameObject.SetActive(true);
                }
                Data.self.beBtnDisable = false;
                Data.self.CurPlayer.IsDisControl = false;
            }
            else if (teachenum == TeachEnum.召唤伙伴)
            {
                if (GamePanel.self.memberUseControl != null)
                    GamePanel.self.memberUseControl.gameObject.SetActive(true);

                GamePanel.self.doUiAniMgr.SetInit(true);
                Data.self.beBtnDisable = false;
                Data.self.CurPlayer.IsDisControl = false;
            }
            else if (teachenum == TeachEnum.Teach_Attack)
            {
                GamePanel.self.beTeachMove = false;
                GamePanel.self.attackBtn.gameObject.SetActive(true);
                Data.self.beBtnDisable = false;
                Data.self.CurPlayer.IsDisControl = false;
            }
        }
        //关闭教学手指方向
        SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        // After this panel's finger is pulled back, GamePanel's own free-teach finger is closed as
        // well.
        if (GamePanel.bePanelActive())
        {
            GamePanel.self.SetFreeTeachClose();
        }
    }
    /// <summary>
    /// 设置 教学枚举
    /// </summary>
    /// <param name="teachEnum"></param>
    /// <param name="chapterI"></param>
    /// <param name="teachBtn">需要指向的按钮 </param>
    /// <returns></returns>
    bool SetTeachEnum(TeachEnum teachEnum, int chapterI, Transform teachBtn)
    {
        // TeachMgr receives a chapter number one higher than the caller passed: OpenPanel with
        // chapterI 0 checks chapter 1.
        chapterI++;
        // With tutorials cancelled no step opens, but the move step still plays GamePanel's
        // start-task animation.
        if (InitSet.self.beCancleTeach)
        {
            if (teachEnum == TeachEnum.Teach_Move)
            {
                GamePanel.self.setStartTaskAni();
            }
            return false;
        }
        //先前一个教学未结束，点击下一个时; 关闭执行前一个教学 并打开新的教学
        if (this.teachEnum != TeachEnum.Teach_Null && this.teachEnum != teachEnum)
        {
            // Closing the previous step counts as its use and unpauses it if it had paused. This
            // happens before the new step is checked, so the old one closes even if the new one
            // turns out not to be due.
            setHideTeach();
        }
        // Null means no step of this enum is due for the chapter, and the method returns false.
        TeachControl tc = TeachMgr.self.CheckTeach(teachEnum, chapterI);
        if (tc != null)
        {
            // InitTeach runs before teachEnum is assigned. Activating the panel afterwards fires
            // OnEnable's depth registration.
            InitTeach(teachEnum);
            this.teachEnum = teachEnum;
            this.gameObject.SetActive(true);
            teachP.gameObject.SetActive(true);
            //是否暂停游戏
            if (tc.beStopTime)
            {
                // Paused only when beStopTime is set; setHideTeach unpauses under the same flag,
                // which keeps the pair balanced.
                TimeScale.SetPause(true);
            }
            //界面文字说明
            if (tc.teachWord != null)
            {
                // dialogPos places the chosen box in local space. Any other dialogEnum hides both
                // boxes, and a null teachWord leaves both hidden from InitTeach.
                if (tc.dialogEnum == TeachDialogEnum.Dialog_Nomal_Left)
                {
                    teachDialogLeft.gameObject.SetActive(true);
                    teachWordLeftTX.text = tc.teachWord;
                    RectTransform rt = teachDialogLeft.GetComponent<RectTransform>();
                    rt.localPosition = new Vector3(tc.dialogPos.x, tc.dialogPos.y, 0);
                }
                else if (tc.dialogEnum == TeachDialogEnum.Dialog_Nomal_Right)
                {
                    teachDialogRight.gameObject.SetActive(true);
                    teachWordRightTX.text = tc.teachWord;
                    RectTransform rt = teachDialogRight.GetComponent<RectTransform>();
                    rt.localPosition = new Vector3(tc.dialogPos.x, tc.dialogPos.y, 0);
                }
                else
                {
                    teachDialogLeft.gameObject.SetActive(false);
                    teachDialogRight.gameObject.SetActive(false);
                }
            }
            //是否指向按钮 手指方向
            teachFingerTX.gameObject.SetActive(tc.beTeachFinger);
            // Applies the step's finger direction and turns its highlight on or off.
            SetTeachFingerDic(tc.fingerDic, tc.beFingerLight);

            //指向按钮教学
            if (tc.beTeachBtn && teachBtn)
            {
                // The real button is moved under teachParent while the step runs. Its original
                // parent is stored on the TeachControl so setHideTeach can put it back. The finger
                // is set to fingerPos in anchored coordinates.
                tc.teachBtn = teachBtn;
                tc.teachBtnParent = teachBtn.parent;
                teachParent.gameObject.SetActive(true);
                tc.teachBtn.SetParent(teachParent);
                tc.teachBtn.gameObject.SetActive(true);
                teachFingerTX.GetComponent<RectTransform>().anchoredPosition = tc.fingerPos;
            }
            //点击继续 显示
            if (tc.limitTime > 0 && tc.teachLimit == TeachLimit.Limit_Time)
            {
                // Time-limited steps show the continue button and end themselves after limitTime,
                // and clickDelayTime blocks early clicks. Other steps hide the button and must be
                // ended from outside through SetEndTeach.
                btnTeackTF.gameObject.SetActive(true);
                StartCoroutine(teachShowTime(tc.limitTime, teachEnum));
                if (tc.clickDelayTime > 0)
                {
                    StartCoroutine(clickDelayTime(tc.clickDelayTime));
                }
            }
            else
            {
                btnTeackTF.gameObject.SetActive(false);
            }
            //播放相应教学说话声音
            if (tc.bePlayAudio && tc.audioClip_teach)
            {
                // The step's voice clip plays only when bePlayAudio is set and a clip is assigned.
                SoundEffectMgr.self.SetPlayEffectAC(tc.audioClip_teach);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Ends the step only if it is still the one this timer was started for; if the player ended it
    /// or another step opened, the timer does nothing.
    /// </summary>
    IEnumerator teachShowTime(float delay, TeachEnum teachenum)
    {
        yield return StartCoroutine(Data.self.GameDelayTime((delay)));
        if (teachEnum == teachenum)
        {
            SetEndTeach(teachEnum);
        }
    }
    IEnumerator clickDelayTime(float delay)
    {
        // Input is blocked for delay and then allowed again; setHideTeach also clears the flag
        // when a step closes.
        beClickDelay = true;
        yield return StartCoroutine(Data.self.GameDelayTime((delay)));
        beClickDelay = false;
    }
    /// <summary>
    /// 设定 指向箭头方向 高光
    /// </summary>
    /// <param name="fingerdic"></param>
    void SetTeachFingerDic(TeachFingerDic fingerdic, bool fingerlight)
    {
        teachLightTF.gameObject.SetActive(fingerlight);
        //枚举 0 顺序 决定 指向方向
        if (fingerdic == TeachFingerDic.F_LeftDown)
        {
            teachFinger.eulerAngles = new Vector3(0, 0, 0);
        }
        else if (fingerdic == TeachFingerDic.F_RightDown)
        {
            teachFinger.eulerAngles = new Vector3(0, 180, 0);
        }
        else if (fingerdic == TeachFingerDic.F_LeftUp)
        {
            teachFinger.eulerAngles = new Vector3(180, 0, 0);
        }
        else if (fingerdic == TeachFingerDic.F_RightUp)
        {
            teachFinger.eulerAngles = new Vector3(180, 180, 0);
        }
    }
    /// <summary>
    /// 指向按钮教学 教学指示 手指是否看向按钮
    /// </summary>
    /// <param name="bePoint"></param>
    public void SetPointTeachBtn(bool bePoint, TeachEnum teachenum)
    {
        //指向按钮教学箭头指示控制, 目前只有移动摇杆
        if (teachenum == teachEnum && teachEnum == TeachEnum.Teach_Move)
        {
            teachP.gameObject.SetActive(bePoint ? false : true);
            teachFingerTX.gameObject.SetActive(bePoint ? false : true);
        }
    }
    /// <summary>
    /// 设置 结束教学
    /// </summary>
    /// <param name="_teachenum"></param>
    public void SetEndTeach(TeachEnum _teachenum)
    {
        // Calls for a step that is not the current one are ignored, so repeated clicks and late
        // timers have no effect.
        if (teachEnum == TeachEnum.Teach_Null || teachEnum != _teachenum)
        {
            return;
        }
        switch (teachEnum)
        {
            case TeachEnum.第一关目标牌前:
                setHideTeach();
                GamePanel.self.setStartTaskAni();
                break;
            case TeachEnum.试用前:
                setHideTeach();
                PanelTryUseRole.OpenPanel(RoleType.T_Car, 5);
                break;
            // Closes the step, turns off the teaching camera, then tries the Path_FlyMoveTeach
            // dialog. Flying starts here only if no dialog opens; otherwise
            // PanelStoryDialog.SetDialogEnd makes the same four calls when that dialog ends.
            case TeachEnum.Teach_FlyModelMove:
                setHideTeach();
                if (FlyShootModel.self.TeachCamera)
                {
                    FlyShootModel.self.TeachCamera.SetActive(false);
                }
                //教学开启后进入飞行模式
                if (!PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_FlyMoveTeach))
                {
                    FollowC.self.ShowFlyComeInAni();
                    FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                    GamePanel.self.SetFlyPanel(true);
                    GamePanel.self.SetFlyStart();
                }
                break;
            // Like the step above, but it starts flying directly with no dialog.
            case TeachEnum.Teach_FlyMoveWord:
                setHideTeach();
                FollowC.self.ShowFlyComeInAni();
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                GamePanel.self.SetFlyPanel(true);
                GamePanel.self.SetFlyStart();
                break;
            case TeachEnum.召唤伙伴:
                setHideTeach();
                break;
            default:
                setHideTeach();
                break;
        }

    }

    /// <summary>
    /// For every TeachControl matching the current step, it records one use with TeachMgr, returns
    /// a moved button to its stored parent and unpauses if the step paused. It then clears the step
    /// and hides the panel, which fires OnDisable.
    /// </summary>
    void setHideTeach()
    {
        for (int i = 0; i < TeachMgr.self.teachControl.Length; i++)
        {
            if (teachEnum == TeachMgr.self.teachControl[i].teachEnum)
            {
                //点击后 该教学仅可使用一次 减少教学使用次数
                TeachMgr.self.setTeachTimes(teachEnum, 1);
                if (TeachMgr.self.teachControl[i].beTeachBtn && TeachMgr.self.teachControl[i].teachBtn
                    && TeachMgr.self.teachControl[i].teachBtnParent)
                {
                    TeachMgr.self.teachControl[i].teachBtn.SetParent(
                        TeachMgr.self.teachControl[i].teachBtnParent);
                }
                if (TeachMgr.self.teachControl[i].beStopTime)
                {
                    TimeScale.SetPause(false);
                }
            }
        }
        beClickDelay = false;
        teachEnum = TeachEnum.Teach_Null;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 自由使用教学
    /// </summary>
    /// <param name="_parent">移动到指定父物体</param>
    /// <param name="pos"></param>
    public void SetFreeTeach(Transform _parent, Vector3 pos = default(Vector3), bool show = false, TeachFingerDic fingerdic = TeachFingerDic.F_LeftDown)
    {
        if (show == false)
        {
            //隐藏时 不判断是否激活状态，仅将手指移回面板下并设置位置
            if (teachFingerTX.parent != this.transform)
            {
                teachFingerTX.SetParent(this.transform);
                teachFingerTX.localPosition = new Vector3(pos.x, pos.y, 0);
            }
        }
        else
        {
            teachFingerTX.SetParent(_parent);
            teachFingerTX.gameObject.SetActive(true);
            teachFingerTX.localPosition = new Vector3(pos.x, pos.y, 0);
            SetTeachFingerDic(fingerdic, true);
        }
    }

    /// <summary>
    /// Click handler: the fly-move step ends only by dragging, and clicks during clickDelayTime are
    /// ignored.
    /// </summary>
    public void BtnTeach()
    {
        //剧情教学试用中，会出现两次点击通关情况
        if (teachEnum == TeachEnum.Teach_FlyModelMove)
        {
            return;
        }
        if (beClickDelay)
        {
            return;
        }
        SetEndTeach(teachEnum);
    }

    public void SetDrag(BaseEventData baseEventData)
    {
        // Drags end only the fly-move step, and they also respect the click delay.
        if (teachEnum != TeachEnum.Teach_FlyModelMove)
        {
            return;
        }
        if (beClickDelay)
        {
            return;
        }
        SetEndTeach(teachEnum);
    }
    public void SetEndDrag(BaseEventData baseEventData)
    {
        // Ending a drag ends the fly-move step on the same terms as SetDrag.
        if (teachEnum != TeachEnum.Teach_FlyModelMove)
        {
            return;
        }
        if (beClickDelay)
        {
            return;
        }
        SetEndTeach(teachEnum);
    }
}
