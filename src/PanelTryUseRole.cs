/*
 * Pauses the game to offer a trial of a role or car, then swaps it in when the player accepts. The
 * static OpenPanel fetches the panel from UiMgr, caches it in self and calls openPanel. That call
 * filters out the current selection and owned entries that can no longer be tried, may defer to a
 * story dialog for car 5, then pauses time, shows the matching TryConfig preview, counts the try
 * and saves. Pressing btnTry runs BtnTry, which closes and unpauses the panel and then switches
 * the player (roles) or builds a new plane (cars). Sound and teaching extras are added for index
 * 5.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelTryUseRole : PanelBase
{
    public const string panelName = "PanelTryUse";

    /// <summary>
    /// Set by OpenPanel; bePanelActive reads it and treats a null or inactive panel as closed.
    /// </summary>
    public static PanelTryUseRole self;
    public GameObject btnTry;
    public GameObject btnTryParticle_Car5;
    public AudioClip tryRoleAC;
    public TryConfig[] tryConfigLists;
    
    private RoleType roleType;
    private int roleI;
    /// <summary>
    /// Set when car 5's story dialog opened instead of the panel, so the next openPanel call skips
    /// the dialog check. exitPanel clears it.
    /// </summary>
    private bool teachTryRole = false;


    private bool successPop = false;
    private System.Action successAction;

    /// <summary>
    /// Pairs a role type and index with its preview widget and the panel shown for it. showDetials
    /// uses the first pair that matches.
    /// </summary>
    [Serializable]
    public class TryConfig
    {
        public RoleType roleType;
        public int roleI;
        public RoleUiShowSingle rolePos;
        public GameObject tryShowPanel;
    }

    public static bool bePanelActive()
    {
        if (self == null || self.gameObject.activeSelf == false)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(RoleType roleType, int roleI)
    {
        // No trial is offered on a direct start or when InitSet.beUnTryRole is set.
        if (Data.self.isDirectStart) { return; }
        if (InitSet.self.beUnTryRole) { return; }
            Transform panelTF = UiMgr.self.GetPanel(panelName);
        if (panelTF) { self = panelTF.GetComponent<PanelTryUseRole>(); }
        self.openPanel(roleType, roleI);
    }

    void Awake()
    {
        AddEventListener(btnTry);

        for (int i = 0; i < tryConfigLists.Length; i++)
        {
            // Each preview is initialised once, when the panel first wakes.
            tryConfigLists[i].rolePos.SetInit();
        }
    }

    #region other method
    public void openPanel(RoleType roleType, int roleI)
    {
        if (roleType == RoleType.T_Role)
        {
            if (roleI == Data.self.curPlayerI) { return; }
            // Roles that are not owned are always offered. An owned one is offered only while its
            // beTry still equals BeTryState.canTry.
            if (Data.self._savePlayers[roleI].beTry != (int)BeTryState.canTry && GameDataSave.BeHas(roleType, roleI)) { return; }
        }
        if(roleType == RoleType.T_Car)
        {
            if (roleI == Data.self.curCarI) { return; }
            if (Data.self._saveCar[roleI].beTry != (int)BeTryState.canTry && GameDataSave.BeHas(roleType, roleI)) { return; }
        }

        // Because && short-circuits, the dialog is requested only for car 5 on the first attempt.
        // If OpenPanel returns true, the panel stays closed and teachTryRole lets the following
        // call through.
        if (teachTryRole == false && roleType == RoleType.T_Car && roleI == 5 && PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.第一关试用教学前))
        { teachTryRole = true; return; }//剧情未点击结束，不能打开

        // Time is paused before the panel appears and stays paused until exitPanel.
        TimeScale.SetPause(true);
        gameObject.SetActive(true);
        this.roleType = roleType;
        this.roleI = roleI;
        showDetials();

        //记录试用了第几次
        if(roleType == RoleType.T_Role)
        { Data.self._savePlayers[roleI].beTry++; }
        else if(roleType == RoleType.T_Car)
        { Data.self._saveCar[roleI].beTry++; }
        // Saves right after the try counter is incremented, so the count persists even if the
        // trial is never accepted.
        GameDataSave.SaveRoleProperty();

        // Points the teaching finger at btnTry; BtnTry turns it off again.
        PanelTeach.GetPanel().SetFreeTeach(btnTry.transform, Vector3.zero, true, TeachFingerDic.F_RightUp);
    }

    public void exitPanel()
    {
        // Hides the panel, resumes time, and re-arms car 5's dialog check for the next open.
        gameObject.SetActive(false);
        TimeScale.SetPause(false);
        teachTryRole = false;
    }

    /// <summary> 显示 试用 </summary>
    private void showDetials()
    {
        // Hide runs first so that at most one config panel is visible; break stops at the first
        // match.
        Hide();
        for (int x = 0; x < tryConfigLists.Length; x++)
        {
            if (tryConfigLists[x].roleType == roleType && tryConfigLists[x].roleI == roleI)
            {
                tryConfigLists[x].tryShowPanel.SetActive(true);
                tryConfigLists[x].rolePos.SetGiftShow(false);
                break;
            }
        }

        //暂时特殊处理
        if (roleType == RoleType.T_Car && roleI == 5)
        {
            // Car 5 alone gets an extra particle on the try button. Hide switches it off on every
            // refresh.
            btnTryParticle_Car5.SetActive(true);
        }


    }
    /// <summary> 隐藏 试用 </summary>
    private void Hide()
    {
        //暂时特殊处理
        btnTryParticle_Car5.SetActive(false);

        for (int x = 0; x < tryConfigLists.Length; x++)
        {
            tryConfigLists[x].tryShowPanel.SetActive(false);
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        // The back sound plays for any button click, before checking which button it was.
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (btnTry != null && go == btnTry)//再试一次
        {
            BtnTry();
        }
    }

    public void BtnTry()
    {
        // Closing first also unpauses time, so the swap below happens in running time.
        exitPanel();

        Data.self.UpdateGamePlayRoleHp();
        if (roleType == RoleType.T_Role)
        {
            // The outgoing player loses control before ChapterMgr switches to the trial role.
            Data.self.CurPlayer.IsDisControl = true;
            ChapterMgr.self.SwitchPlayer(roleI);

            // Role 5 in chapter 0 also changes the background music to the trial track.
            if (Data.self.selectChapterI == 0 && roleI == 5)
            {
                SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Try);
            }
            GamePanel.self.memberUseControl.SetInit();

            SoundEffectMgr.self.SetPlayEffectAC(tryRoleAC);
        }
        else if (roleType == RoleType.T_Car)
        {
            Data.self.CreatNewPlane(roleI);

            // Car 5 skips the start-task animation and instead plays a voice clip chosen by
            // curPlayerI, plus its trial effect.
            if (roleI != 5)
            {
                GamePanel.self.setStartTaskAni();
            }

            if (roleI == 5)
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_CarI_PlayerI[5].playerI_Audio[Data.self.curPlayerI]);
                Player_CarAndRobot.self.ShowTryUseEffect();
            }

            GamePanel.self.GetSkillCD(false); //换飞机时，隐藏技能
            // Skill UI is hidden on every car swap. For car 5, the skill button also stays off
            // until the skill teaching is finished.
            if (roleI == 5 && TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Skill) == false)
            {
                GamePanel.self.skillBtn.gameObject.SetActive(false);
            }
        }
        // Turns off the teaching finger shown when the panel opened.
        PanelTeach.GetPanel().SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
    }
    #endregion
}
