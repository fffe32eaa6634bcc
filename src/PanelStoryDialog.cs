/*
 * Plays a chapter's story dialog either as a click-through panel that pauses the game or as
 * bubbles over a character. OpenPanel asks StoryDialogMgr for the dialog matching chapter, path
 * and show type. For the panel type, ShowNextDialogIndex steps through dialogList; each line is
 * drawn by ShowDialogDetial and advanced by a click in BtnTouch or by a timed coroutine, and the
 * shared dialogListIndex lets outdated timers see they no longer apply. When the list runs out the
 * panel hides, unpauses, and SetDialogEnd starts the follow-up chosen by the dialog's path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelStoryDialog : MonoBehaviour
{
    public const string panelName = "PanelStoryDialog";
    /// <summary>
    /// Singleton set in Awake, or looked up through UiMgr on the first OpenPanel when no instance
    /// has registered yet.
    /// </summary>
    public static PanelStoryDialog self;
    /// <summary>
    /// 人物头顶对话框
    /// </summary>
    public GameObject headTopDialogObj;
    /// <summary>
    /// 专门用来播放对白效果
    /// </summary>
    public DialogUIConfig[] dialogUIConfigs;

    /// <summary>
    /// stroyDialog is the dialog being played, dialogShowType selects the matching entry of
    /// dialogUIConfigs, and curDialogUIShow is the layout last shown, which BtnTouch reads.
    /// </summary>
    StroyDialog stroyDialog;
    DialogShowType dialogShowType;
    DialogUIConfig curDialogUIShow;

    // 当前对白索引
    int dialogListIndex;
    //是否点击 对话框 直接进入下一句
    bool beChangeNext;
    //是否可点击
    bool beCanBtn;
    /// <summary>
    /// One role's slot in a layout: the role it serves, its portrait root, its animated text and
    /// its face variants, indexed by DialogDetails.dialogRoleFace.
    /// </summary>
    [Serializable]
    public class DialogTF
    {
        public DialogRole roleType;
        public Transform dialogRoleTF;
        public DoDialogAni dialogText;
        public GameObject[] dialogRoleFace;
    }

    /// <summary>
    /// A complete dialog layout for one DialogShowType, holding one DialogTF per role it can
    /// display.
    /// </summary>
    [Serializable]
    public class DialogUIConfig
    {
        public DialogShowType dialogShowType;
        public GameObject dialogShowContent;
        public DialogTF[] dialogContentList;
    }

    /// <summary>
    /// True only when the singleton exists and its own GameObject is active; activeSelf does not
    /// look at parents.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || self.gameObject.activeSelf == false)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 打开对白面板
    /// </summary>
    /// <param name="chapterI"></param>
    /// <returns></returns>
    public static bool OpenPanel(int chapterI, DialogPath dialogPath, Transform target, DialogShowType dialogShowType, 
        DialogRole dialogRole)
    {
        //直接开关 剧情跳过,故不弹对白
        if (Data.self.isDirectStart)
        {
            // In direct-start mode nothing is shown and false is returned, so callers such as
            // PanelTeach's Teach_FlyModelMove case run their own fallback.
            return false;
        }
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName, 1);
            if (panel)
            {
                self = panel.GetComponent<PanelStoryDialog>();
            }
        }
        // The instance method does the lookup and display; its return value tells the caller
        // whether the panel took over.
        return self.openPanel(chapterI, dialogPath, target, dialogShowType, dialogRole);
    }
    public static bool OpenPanel(int chapterI, DialogPath dialogPath)
    {
        // Shorthand for the panel-style dialog with no target; the role argument only matters on
        // the role-bubble path.
        return OpenPanel(chapterI, dialogPath, null, DialogShowType.剧情对话框, DialogRole.所有主角);
    }
    private void Awake()
    {
        self = this;
    }
    private void OnEnable()
    {
        // Every activation resets the index to -1 and hides all layouts, so a reopened panel
        // starts clean.
        SetInit();
    }
    void SetInit()
    {
        dialogListIndex = -1;
        HideTransform();
    }
    bool openPanel(int chapterI, DialogPath dialogPath, Transform target, DialogShowType dialogShowType, 
        DialogRole dialogRole)
    {
        // Null means StoryDialogMgr has nothing to play for this chapter, path and show type; the
        // panel is then deactivated and false is returned.
        stroyDialog = StoryDialogMgr.self.beShowDialog(chapterI, dialogPath, dialogShowType);
        if (stroyDialog != null)
        {
            if (stroyDialog.dialogShowType == DialogShowType.剧情对话框)
            {
                //暂停游戏
                TimeScale.SetPause(true);
                // Activating fires OnEnable, which already resets state; SetInit is still called
                // explicitly because OnEnable does not fire when the panel was already active.
                this.gameObject.SetActive(true);
                //初始化
                SetInit();
                // Marks the dialog as played as soon as it starts.
                stroyDialog.beShow = true;
                dialogShowType = stroyDialog.dialogShowType;
                //开始播放 对白
                ShowNextDialogIndex();
                // Only this branch returns true.
                return true;
            }
            else if (stroyDialog.dialogShowType == DialogShowType.角色对话框)
            {
                // Role bubbles need something to follow; without a target nothing is spawned.
                if (target != null)
                {
                    dialogShowType = stroyDialog.dialogShowType;
                    SetRoleDialog(target, dialogRole);
                }
            }
        }

        // The role-bubble case also ends here: the bubbles live on their own pooled objects, so
        // this panel is hidden and false is returned even when bubbles were spawned.
        this.gameObject.SetActive(false);
        return false;
    }
    /// <summary>
    /// Spawns one pooled HeadTopDialog for every line whose roleType equals dialogRole; several
    /// matching lines give several bubbles at the same time, each with its own offset and duration.
    /// </summary>
    void SetRoleDialog(Transform target, DialogRole dialogRole)
    {
        for (int i = 0; i < stroyDialog.dialogList.Length; i++)
        {
            if (dialogRole == stroyDialog.dialogList[i].roleType)
            {
                GameObject obj = Data.self.uiPool.SetSpawn(
                    headTopDialogObj, Vector3.zero, Quaternion.identity);
                HeadTopDialog htd = obj.GetComponent<HeadTopDialog>();
                if (htd)
                {
                    htd.SetInit(target, stroyDialog.dialogList[i]);
                }
            }
        }
    }
    /// <summary>
    /// Click handler with two stages: if a text animation is still running, the first click
    /// finishes it, and the next click advances. Clicks are ignored while beCanBtn is false, which
    /// is during the one-second wait before the text appears.
    /// </summary>
    public void BtnTouch()
    {
        if (dialogShowType == DialogShowType.剧情对话框)
        {
            if (beCanBtn == false)
            {
                return;
            }
            if (beChangeNext == false && dialogListIndex != -1 &&
                    dialogListIndex < stroyDialog.dialogList.Length)
            {
                DialogDetails ddj = stroyDialog.dialogList[dialogListIndex];
                for (int i = 0; i < curDialogUIShow.dialogContentList.Length; i++)
                {
                    if (curDialogUIShow.dialogContentList[i].dialogText.showDialogAni)
                    {
                        curDialogUIShow.dialogContentList[i].dialogText.SetDialogOver();
                        beChangeNext = true;
                        return;
                    }
                }
            }

            ShowNextDialogIndex();
        }
    }
    /// <summary>
    /// Advances to the next line or closes past the end. Example with 3 lines: the index goes -1,
    /// 0, 1, 2; the next call makes it 3, which is at least 3, so it resets to -1, hides, unpauses
    /// and runs SetDialogEnd.
    /// </summary>
    void ShowNextDialogIndex()
    {
        dialogListIndex++;
        if (dialogListIndex >= stroyDialog.dialogList.Length)
        {
            dialogListIndex = -1;
            // Hiding and unpausing happen before SetDialogEnd, so the follow-up actions start with
            // the game running.
            this.gameObject.SetActive(false);
            //恢复游戏
            TimeScale.SetPause(false);

            //剧情对白结束
            SetDialogEnd();
        }
        else
        {
            // Clears the two-stage click state and hides every layout before drawing the new line.
            beChangeNext = false;
            HideTransform();
            DialogDetails ddj = stroyDialog.dialogList[dialogListIndex];
            ShowDialogDetial(dialogShowType, ddj);

            // Each line starts its own auto-advance timer, tagged with the index it belongs to.
            StartCoroutine(showDialogDelay(dialogListIndex, ddj.delaytime));
        }
    }
    /// <summary>
    /// After delaytime, advances only if the same line is still showing. If a click has already
    /// moved on, the index differs and the old timer does nothing; for example, a timer for index 1
    /// that fires while index 2 is shown is ignored.
    /// </summary>
    IEnumerator showDialogDelay(int index, float delaytime)
    {
        yield return StartCoroutine(Data.self.GameDelayTime((delaytime)));
        //若已切换下一个对白不做任何操作
        if (dialogListIndex == index)
        {
            ShowNextDialogIndex();
        }
    }
    /// <summary>
    /// Uses the first layout for showType and the first slot whose role matches the line, fills it
    /// and returns. If no slot matches, the layout stays visible with no portrait.
    /// </summary>
    void ShowDialogDetial(DialogShowType showType, DialogDetails dialogDetial)
    {
        for (int i = 0; i < dialogUIConfigs.Length; i++)
        {
            if (dialogUIConfigs[i].dialogShowType == showType)
            {
                curDialogUIShow = dialogUIConfigs[i];
                curDialogUIShow.dialogShowContent.SetActive(true);
                for (int j = 0; j < dialogUIConfigs[i].dialogContentList.Length; j++)
                {
                    DialogTF dtf = dialogUIConfigs[i].dialogContentList[j];
                    if (dtf.roleType == dialogDetial.roleType)
                    {
                        dtf.dialogRoleTF.gameObject.SetActive(true);
                        // The text object is enabled only long enough to receive the string, then
                        // hidden again; DelayShowDialogText shows it a moment later.
                        dtf.dialogText.gameObject.SetActive(true);
                        dtf.dialogText.SetDialogStr(dialogDetial.dialogTx);
                        dtf.dialogText.gameObject.SetActive(false);
                        StartCoroutine(DelayShowDialogText(dtf.dialogText.gameObject));
                        for (int l = 0; l < dtf.dialogRoleFace.Length; l++)
                        {
                            dtf.dialogRoleFace[l].SetActive(false);
                        }
                        // A face index past the slot's range falls back to face 0. For example,
                        // dialogRoleFace 4 with 3 faces shows face 0.
                        dtf.dialogRoleFace[(dialogDetial.dialogRoleFace < dtf.dialogRoleFace.Length) ?
                            dialogDetial.dialogRoleFace : 0].SetActive(true);
                        //播放音效
                        if (dialogDetial.dialogAudioClip)
                        {
                            SoundEffectMgr.self.SetPlayEffectAC(dialogDetial.dialogAudioClip);
                        }
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Blocks clicks while the text is hidden for 1 unit of Data.self.GameDelayTime, then shows the
    /// text and allows clicks again.
    /// </summary>
    IEnumerator DelayShowDialogText(GameObject textObj)
    {
        beCanBtn = false;
        yield return StartCoroutine(Data.self.GameDelayTime((1f)));
        textObj.SetActive(true);
        beCanBtn = true;
    }
    /// <summary>
    /// Hides every layout and every role portrait; text objects and faces are left as they are and
    /// get reset when a slot is next used.
    /// </summary>
    void HideTransform()
    {
        for (int i = 0; i < dialogUIConfigs.Length; i++)
        {
            dialogUIConfigs[i].dialogShowContent.SetActive(false);
            for (int j = 0; j < dialogUIConfigs[i].dialogContentList.Length; j++)
            {
                dialogUIConfigs[i].dialogContentList[j].dialogRoleTF.gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// 结尾 对白播放后续操作，依据dialogPath
    /// </summary>
    void SetDialogEnd()
    {
        // The follow-up is chosen by where the dialog was triggered; paths not listed do nothing.
        switch (stroyDialog.dialogPath)
        {
            case DialogPath.Path_Null:
                break;
            case DialogPath.关卡开始:
                if (GamePanel.self.doUiAniMgr)
                {
                    GamePanel.self.doUiAniMgr.SetDoAni();
                }
                break;
            case DialogPath.关卡结束:
                PanelGameSuccess.OpenPanel();
                break;
            case DialogPath.Path_FlySky:
                ChapterMgr.self.ShowFlyShootModel();
                break;
            case DialogPath.Path_FlyMoveTeach:
                // PanelTeach runs the same four calls when this dialog cannot be opened, so flying
                // starts either way.
                FollowC.self.ShowFlyComeInAni();
                FollowC.self.SetState(FollowC.StateEnum.FlyShoot_Ready);
                GamePanel.self.SetFlyPanel(true);
                GamePanel.self.SetFlyStart();
                break;
            case DialogPath.无尽关卡开始:
                // Only the endless-mode start asks StoryDialogMgr to save its dialog flag.
                StoryDialogMgr.self.SaveDialogFlag();
                break;
            case DialogPath.第一关_目标牌前:
                GamePanel.self.setStartTaskAni();
                break;
            case DialogPath.第一关试用教学前:
                // Opens the trial panel for T_Car with 5 as the second argument, the same call
                // PanelTeach's 试用前 case makes.
                PanelTryUseRole.OpenPanel(RoleType.T_Car, 5);
                break;
        }
    }

}
