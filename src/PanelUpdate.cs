/*
 * Drives the level-up panel for one player or car slot. OpenPanel finds the panel's component once
 * through UiMgr and caches it in the static self, then openPanel stores the role and redraws the
 * view. Button clicks go to the level-up, max-level or back handlers. The level-up and max-level
 * handlers call into Data to grant or buy the upgrade and then redraw this panel and the push
 * details of any goal, success or fail panel that is open.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 1591
public class PanelUpdate : PanelBase
{
    public const string panelName = "PanelUpdate";

    static public PanelUpdate self;

    #region property
    public ShowPropertyDetials propertyDetials;
    public SortCompent sortTF;
    public ShowCostBtn btnUpLv;
    public Button btnBack;
    public Button btnMAXLV;
    public Button btnUPLV;
    #endregion

    /// <summary>
    /// When true, the level-up button shows the free label and the purchase request is sent as
    /// free. It is cleared after every successful upgrade.
    /// </summary>
    bool beFreeUpLv = false;
    /// <summary>
    /// Set together with beFreeUpLv on open but not cleared in this class, so BtnBack still opens
    /// the free relive tutorial after a free upgrade.
    /// </summary>
    bool beFreeRelive;
    RoleType roleType;
    int roleI = 0;

    int curRoleLv;

    /// <summary>
    /// True only when the cached instance exists and its own GameObject is active; activeSelf does
    /// not look at parents.
    /// </summary>
    static public bool bePanelActive()
    {
        if (self == null)
            return false;
        if (!self.gameObject.activeSelf)
            return false;
        return true;
    }

    static public void OpenPanel(RoleType index, int roleI, bool befree = false)
    {
        if (self == null)
        {
            Transform it = UiMgr.self.GetPanel(panelName);
            if (it)
                self = it.GetComponent<PanelUpdate>();
        }
        self.openPanel(index, roleI, befree);
    }

    void Awake()
    {
        AddEventListener(btnBack.gameObject, btnMAXLV.gameObject, btnUpLv.gameObject);
    }

    void OnDisable()
    {
        // Runs whenever the panel is disabled, including through exitPanel, so tips opened from it
        // do not stay on screen.
        UiMgr.self.panelShowTips.HideAll();
    }

    public void openPanel(RoleType index, int roleI, bool befree)
    {
        roleType = index;
        this.roleI = roleI;

        gameObject.SetActive(true);
        // Both free flags are set before showDetials so that the first draw already shows the free
        // label.
        beFreeUpLv = befree;
        beFreeRelive = befree;

        showDetials();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
            BtnBack();
        else if (go == btnMAXLV.gameObject)
            BtnMaxLv();
        else if (go == btnUPLV.gameObject)
            BtnUpLv();
    }

    public override void BtnBack()
    {
        // If the tutorial's back step is active when the panel closes, that step is marked
        // finished first.
        if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_UpLV_Back)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_UpLV_Back);
        }
        exitPanel();
        // After a free flow, the tutorial moves on to the free relive step and points at the
        // relive panel's repair button.
        if (beFreeRelive)
        {
            PanelTeach.OpenPanel(TeachEnum.Teach_Relive_Free, PanelGameRelive.self.btnRepair.transform, Data.self.selectChapterI);
        }
    }

    public void BtnUpLv()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "升级按钮", "升级");
        // During the free upgrade tutorial the level is raised directly through UPRoleLv with no
        // purchase. The tutorial then advances to its back step, which points at btnBack.
        if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_FreeUp)
        {
            Data.self.UPRoleLv(roleType, roleI, false);
            beFreeUpLv = false;
            showDetials();
            // With the relive panel open, the role's saved Hp is set to 0 and the role properties
            // are written out after levelling.
            if (PanelGameRelive.bePanelActive())
            {
                if (roleType == RoleType.Player)
                    Data.self._savePlayers[roleI].Hp = 0;
                else
                    Data.self._saveCar[roleI].Hp = 0;
                GameDataSave.SaveRoleProperty();
            }
            showPanel();
            PanelTeach.OpenPanel(TeachEnum.Teach_UpLV_Back, btnBack.transform, Data.self.selectChapterI);
        }
        else
        {
            // On a successful buy the first callback refreshes this panel and any open result
            // panels. The second callback closes the panel through BtnBack.
            Data.self.upLVGameRoleBuy(roleType, roleI, beFreeUpLv, () =>
            {
                if (PanelGameRelive.bePanelActive())
                {
                    if (roleType == RoleType.Player)
                        Data.self._savePlayers[roleI].Hp = 0;
                    else
                        Data.self._saveCar[roleI].Hp = 0;
                    GameDataSave.SaveRoleProperty();
                }
                beFreeUpLv = false;
                showDetials();
                showPanel();
            }, () =>
            {
                BtnBack();
            });
        }
    }

    public void BtnMaxLv()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "一键满级按钮", "一键满级");
        Data.self.maxLVGameRoleBuy(roleType, roleI, () =>
        {
            showDetials();
            showPanel();
        }, () => {
        });
    }

    void showPanel()
    {
        if (PanelLevelGoal.bePanelActive())
            PanelLevelGoal.self.goalPush.showPushDetails();
        if (PanelGameSuccess.bePanelActive())
            PanelGameSuccess.self.pushControl.showPushDetails();
        if (PanelGameFail.bePanelActive())
            PanelGameFail.self.pushControl.showPushDetails();
    }

    static System.Action no;

    public void showDetials()
    {
        sortTF.showSort(roleType, roleI);
        curRoleLv = GameDataSave.GetLevel(roleType, roleI);
        CostDatas cd = RoleDataConfig.self.GetUpLvCost(roleType, roleI);

        int maxLV = RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI);
        // Both buttons are shown only while the saved level is below the configured maximum; at
        // the maximum both are hidden.
        if (curRoleLv < maxLV)
        {
            if (btnUpLv)
                btnUpLv.gameObject.SetActive(true);
            if (btnMAXLV)
                btnMAXLV.gameObject.SetActive(true);

            if (btnUpLv)
            {
                // The free label replaces the cost display. Otherwise the cost from GetUpLvCost is
                // shown, and the alternative label is used only when the current level is exactly
                // 10.
                if (beFreeUpLv)
                    btnUpLv.SetShowCostBtnTX("免费升级");
                else
                    btnUpLv.SetShowCost(cd.costItemEnum, cd.costNum, curRoleLv != 10 ? "升级" : "进阶");
            }
        }
        else
        {
            if (btnUpLv)
                btnUpLv.gameObject.SetActive(false);
            if (btnMAXLV)
                btnMAXLV.gameObject.SetActive(false);
        }
        if (propertyDetials)
            propertyDetials.showDetials(roleType, roleI);
    }
}
