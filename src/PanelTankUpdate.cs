/*
 * Drives the role upgrade screen for RoleType.T_Sheep roles. OpenPanel finds the panel through
 * UiMgr on first use, caches it in self and activates it. OnEnable then refreshes the role
 * buttons, page dots and property view for Data.self.curPlayerI, and plays a staged intro that
 * ends by setting canClick. The left and right buttons, and swipes, step curPlayerI with
 * wraparound, save it, refresh the view and hand the switch animation to PanelCarport, whose
 * beChangeAni flag blocks input while it runs. Back hides this panel and reopens the selection
 * screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelTankUpdate : PanelBase
{
    public const string panelName = "PanelUpLVRole";

    public static PanelTankUpdate self;
    
    public RoleBtnContrl roleBtnContrl;
    public SelectPoint selectPoints;
    public UIPropertyShow propertyDetials;
    public SlideEventTrigger slideEventTrigger;

    public GameObject btnBack;
    public GameObject btnLeft;
    public GameObject btnRight; 

    public GameObject btnUnLock;
    public GameObject btnUpLv;
    public GameObject btnMaxLevel;
    public GameObject btnExchange;
    
    [System.NonSerialized]
    public bool canClick = false;
    /// <summary>
    /// Stored by OpenPanel and passed back to PanelSelectTank.OpenPanel on leaving, so the
    /// selection screen comes back in the same mode.
    /// </summary>
    private bool beBackSelectChapter;

    /// <summary>
    /// True only when the panel has been found once and its own GameObject is active; an inactive
    /// parent is not checked.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 打开坦克升级界面
    /// </summary>
    public static void OpenPanel(bool beBackSelectChapter)
    {
        // The panel is looked up only while self is unset; later calls reuse the cached component.
        if (self == null)
        {
            Transform t = UiMgr.self.GetPanel(panelName);
            if (t)
            {
                self = t.GetComponent<PanelTankUpdate>();
            }
        }
        self.openPanel(beBackSelectChapter);
    }

    Vector3 initRightPos;
    void Awake()
    {
        // Swipes use the same handlers as the arrow buttons and the role tap.
        slideEventTrigger.setMoveAction(BtnLeft, BtnRight, BtnClickRole);
        AddEventListener(new GameObject[] { btnBack, btnLeft, btnRight, btnUnLock, btnUpLv, btnMaxLevel, btnExchange });
        // Records the right arrow's layout position before any aspect adjustment.
        initRightPos = new Vector3(btnRight.transform.localPosition.x, btnRight.transform.localPosition.y, btnRight.transform.localPosition.z);
        float safeScreen = 1f * Screen.width / Screen.height;
        float safeScreen2 = 4f / 3f;
        // Screens no wider than 4:3 get the right arrow moved 80 units left. At 1024x768 the ratio
        // is 1.333, so the arrow moves; at 1920x1080 it is about 1.78, so the arrow keeps its
        // position.
        if (safeScreen <= safeScreen2)
        {
            btnRight.transform.localPosition = initRightPos + new Vector3(-80, 0f, 0f);
        }
    }

    void OnEnable()
    {
        // Buttons and details are refreshed before the intro starts, so RoleBtnContrl.showInitAni,
        // which runs 0.3 s later, sees the button state of the current role.
        showDetials(false);
        initPanelAni();
    }

    private void OnDisable()
    {
        UiMgr.self.panelShowTips.HideAll();
    }

    private void openPanel(bool beBackSelectChapter)
    {
        this.beBackSelectChapter = beBackSelectChapter;
        gameObject.SetActive(true);
    }

    private void initPanel()
    {
        propertyDetials.gameObject.SetActive(false);
        roleBtnContrl.gameObject.SetActive(false);
        btnBack.SetActive(false);
    }

    private void initPanelAni()
    {
        // Input stays disabled until showInitPanelAni finishes, about 0.5 s after the panel is
        // enabled.
        canClick = false;
        initPanel();
        StartCoroutine(showInitPanelAni());
    }

    IEnumerator showInitPanelAni()
    {
        propertyDetials.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        roleBtnContrl.gameObject.SetActive(true);
        roleBtnContrl.showInitAni();
        yield return new WaitForSeconds(0.2f);
        btnBack.SetActive(true);
        canClick = true;
    }

    protected override void OnButtonClick(GameObject go)
    {
		// Every button, back included, is ignored while the carport's role switch animation is
		// running.
		if (PanelCarport.self.beChangeAni)
        {
			return;
		}
        if (go == btnBack)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            BtnBack();
            return;
        }

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnLeft)
        {
            BtnLeft();
        }
        else if (go == btnRight)
        {
            BtnRight();
        }
         else if (go == btnUnLock)
        {
            roleBtnContrl.BtnUnLock();
        }
        else if (go == btnUpLv)
        {
            roleBtnContrl.BtnUpdateLV();
        }
        else if (go == btnMaxLevel)
        {
            roleBtnContrl.BtnMaxLv();
        }
        else if (go == btnExchange)
        {
            roleBtnContrl.BtnExchange();
        }
    }

    #region 按键逻辑
    public override void BtnBack()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "主角选择界面");
        gameObject.SetActive(false);
        PanelCarport.self.gameObject.SetActive(true);
        PanelCarport.self.SetShowUpdate(true, false);
        PanelSelectTank.OpenPanel(beBackSelectChapter, true, false);
    }

    public void BtnLeft()
    {
        int lastIndex = Data.self.curPlayerI;
        Data.self.curPlayerI--;
        // Wraps to the last role: with MaxPlayer 4, index 0 becomes 3. BtnRight wraps 3 back to 0
        // the same way.
        if (Data.self.curPlayerI < 0)
        {
            Data.self.curPlayerI = Data.MaxPlayer - 1;
        }
        changeRoleShow(false, lastIndex);
    }

    public void BtnRight()
    {
        int lastIndex = Data.self.curPlayerI;
        Data.self.curPlayerI++;
        if (Data.self.curPlayerI >= Data.MaxPlayer)
        {
            Data.self.curPlayerI = 0;
        }
        changeRoleShow(true, lastIndex);
    }

    public void BtnClickRole()
    {
        if (PanelCarport.self.beChangeAni)
        {
            return;
        }
        PanelCarport.self.SetShowSpeicalAnima(true);
    }
    #endregion

    public void showDetials(bool change)
    {
        // Always shows the T_Sheep roles, with the upgrade button hidden once a role reaches max
        // level.
        roleBtnContrl.showBtn(RoleType.T_Sheep, Data.self.curPlayerI, true);
        selectPoints.init(Data.self.curPlayerI, Data.MaxPlayer);
        propertyDetials.showDetials(RoleType.T_Sheep, Data.self.curPlayerI, change);
    }

    private void changeRoleShow(bool right, int lastIndex)
    {
        // Clears canClick and saves the new index before refreshing. It then passes the direction
        // and the previous index so PanelCarport can animate from the old role to the new one.
        canClick = false;
        Data.self.SetSaveData();
        showDetials(false);
        PanelCarport.self.SetChangeDriver(right, lastIndex);
    }
}
