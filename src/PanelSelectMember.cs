/*
 * Shows the companion screen for RoleType.T_Rabbit entries, with the index in rabbitI selecting
 * one entry of memberUIShows. PanelSelectTank.BtnRabbit opens it with beComeRole true. openPanel
 * stores where to return and which member to show, then showDetials redraws the stats, the buttons
 * and the member strip through ShowMemberUI. BtnLeft, BtnRight and BtnSelect only change rabbitI
 * and redraw. BtnBack reopens the carport together with tank selection or plane selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSelectMember : PanelBase
{
    public const string panelName = "PanelSelectMember";
    /// <summary>
    /// Filled lazily by OpenPanel from UiMgr; bePanelActive reports false while it is null or
    /// inactive.
    /// </summary>
    public static PanelSelectMember self;

    public RoleUIShow roleUIShow;
    public SortCompent sortCompent;
    public MemberProperty memberProperty;
    public RoleBtnContrl roleBtnContrl;
    public Transform memberBtnShow;
    [CNName("类型图片")]
    public Image memberTypeNameImg;
    [CNName("类型名称")]
    public Image memberTypeShowImg;

    /// <summary>
    /// UI显示效果
    /// </summary>
    [System.Serializable]
    public class MemberUIShow
    {
        public GameObject unSelectShow;
        public GameObject unSelectLockShow;
        public GameObject selectShow;
        public GameObject selectLockShow;
    }
    /// <summary>
    /// Its length sets how many members can be browsed and where BtnLeft and BtnRight wrap.
    /// </summary>
    public MemberUIShow[] memberUIShows;

    public GameObject btnBack;
    public GameObject btnUnLock;
    public GameObject btnExchange;
    public GameObject btnUPLv;
    public GameObject btnMaxLv;
    public ShowCostBtn btnBuyRole;

    //是否回到坦克或者飞机
    [System.NonSerialized]
    public bool showSelectChapter;
    /// <summary>
    /// beComeRole picks the screen that BtnBack returns to. beIn makes sure the depth order is
    /// applied only once. rabbitI is the member shown now.
    /// </summary>
    bool beComeRole;
    bool beIn;
    int rabbitI;

    public SlideEventTrigger slideEventTrigger;

    /// <summary>
    /// 是否显示该面板
    /// </summary>
    /// <returns></returns>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(bool beComeRole, bool showSelectChapter, int roleI)
    {
        if (self == null)
        {
            var panel = UiMgr.self.GetPanel(panelName);
            if (panel)
            {
                self = panel.GetComponent<PanelSelectMember>();
            }
        }
        self.openPanel(beComeRole, showSelectChapter, roleI);
    }

    void Awake()
    {
        AddEventListener(btnBack, btnUnLock, btnExchange, btnUPLv, btnMaxLv, btnBuyRole.gameObject);
        slideEventTrigger.setMoveAction(BtnLeft, BtnRight, BtnClickRabbit);
    }

    /// <summary>
    /// The state is set before showDetials because the redraw reads rabbitI; canClick is reset so
    /// buttons work after opening.
    /// </summary>
    public void openPanel(bool _beComeRole, bool showSelectChapter,int roleI)
    {
        gameObject.SetActive(true);
        this.showSelectChapter = showSelectChapter;
        beComeRole = _beComeRole;
        rabbitI = roleI;
        showDetials(false);
        canClick = true;
        ShowPushGift();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新角色属性详情
    /// </summary>
    public void showDetials(bool change)
    {
        sortCompent.showSort(RoleType.T_Rabbit, rabbitI);
        memberProperty.ShowDetials(RoleType.T_Rabbit, rabbitI, change);
        // Owned members get the full button set and a disabled buy button.
        if (GameDataSave.BeHas(ItemID.GetRoleItemID(RoleType.T_Rabbit, rabbitI)))
        {
            roleBtnContrl.showBtn(RoleType.T_Rabbit, rabbitI, true);
            btnBuyRole.SetDisable(true);
        }
        else
        {
            roleBtnContrl.showBtn(RoleType.T_Sheep, rabbitI, true);

            // Only indices 4 and 5 can be bought directly. Their purchase item is 10 + index and
            // grants the companion item 30 + index. Both the buy button and unlock depend on
            // AldeniaManager.ShowMember.
            if (rabbitI == 4 || rabbitI == 5)
            {
                btnBuyRole.SetDisable(AldeniaManager.GetInstance.ShowMember);
                btnBuyRole.SetShowCostBtnTX("购买"+ LItemManager.Instance.GetItem(10 + rabbitI).name);
                btnBuyRole.SetShowCostDetials("购买" + LItemManager.Instance.GetItem(10 + rabbitI).name + " 即可获得" + LItemManager.Instance.GetItem(30 + rabbitI).name);
                btnUnLock.SetActive(AldeniaManager.GetInstance.ShowMember);
            }
            else
            {
                // Members other than 4 and 5 cannot be bought here, so buying stays disabled and
                // unlock is always offered.
                btnBuyRole.SetDisable(true);
                btnUnLock.SetActive(true);
            }



        }

        ShowMemberUI();
        // The panel depth is set the first time the panel is drawn in this object's life, not on
        // every redraw.
        if (!beIn)
        {
            beIn = true;
            UiDepth.self.SetPanelDepthOrder(gameObject);
        }
    }

    void ShowMemberUI()
    {
        // Exactly one entry shows its selected look, the one at rabbitI; every other entry shows
        // its unselected look.
        for (int i = 0; i < memberUIShows.Length; i++)
        {
            memberUIShows[i].selectShow.SetActive(i == rabbitI ? true : false);
            memberUIShows[i].unSelectShow.SetActive(i == rabbitI ? false : true);

            // Owning item 10 + i without 30 + i grants the companion item during the redraw. For i
            // = 4, owning 14 but not 34 adds one 34.
            bool hasMember = GameDataSave.BeHas(30 + i);
            if (!hasMember && GameDataSave.BeHas(10 + i))
            {
                LItemManager.Instance.AddItem(30 + i, 1);
                hasMember = true;
            }

            // Both lock overlays follow ownership so the lock shows whether or not the entry is
            // selected.
            memberUIShows[i].unSelectLockShow.SetActive(!hasMember);
            memberUIShows[i].selectLockShow.SetActive(!hasMember);
        }

        // The type name and type image come from the role data for the current index.
        RoleData roleData = RoleDataConfig.self.GetRoleData(RoleType.T_Rabbit, rabbitI);
        memberTypeNameImg.sprite = roleData.memberTypeNameImg;
        memberTypeShowImg.sprite = roleData.memberTypeShowImg;

        roleUIShow.ShowRole(RoleType.T_Rabbit, rabbitI, -1);
    }


    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        if (go == btnBack)
        {
            BtnBack();
        }
        else if (go == btnUnLock)
        {
            roleBtnContrl.BtnUnLock();
        }
        else if (go == btnExchange)
        {
            roleBtnContrl.BtnExchange();
        }
        else if (go == btnUPLv)
        {
            roleBtnContrl.BtnUpdateLV();
        }
        else if (go == btnMaxLv)
        {
            roleBtnContrl.BtnMaxLv();
        }
        else if (btnBuyRole && go == btnBuyRole.gameObject)
        {
            // After a purchase in PanelPushBuyRole, the callback redraws with change set to true
            // so the property display can show the change.
            PanelPushBuyRole.OpenPanel(rabbitI, false, delegate ()
            {
                showDetials(true);
            });
        }
    }


    /// <summary>
    /// Both branches re-enable the carport. Returning to tanks shows the driver; otherwise the
    /// vehicle is shown. showSelectChapter is passed on so the next screen knows where its own back
    /// leads.
    /// </summary>
    public override void BtnBack()
    {
        exitPanel();
        if (beComeRole)
        {
            PanelCarport.self.gameObject.SetActive(true);
            PanelCarport.self.ShowDriver(true, false);
            PanelSelectTank.OpenPanel(showSelectChapter, false, false);
        }
        else
        {
            PanelCarport.self.gameObject.SetActive(true);
            PanelCarport.self.ShowVehicle(true);
            PanelSelectPlane.OpenPanel(showSelectChapter, false, false);
        }
    }

    /// <summary>
    /// The index is used as given, with no wrap-around like BtnLeft or BtnRight.
    /// </summary>
    public void BtnSelect(int index)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        rabbitI = index;
        showDetials(false);
    }

    void ShowPushGift()
    {
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.伙伴界面);
    }

    /// <summary>
    /// Wraps from the first entry to the last: with 6 entries, 0 becomes 5.
    /// </summary>
    public void BtnLeft()
    {
        rabbitI--;
        if (rabbitI < 0)
        {
            rabbitI = memberUIShows.Length - 1;
        }
        showDetials(false);
    }

    public void BtnRight()
    {
        // Wraps from the last entry to the first: with 6 entries, 5 becomes 0.
        rabbitI++;
        if (rabbitI >= memberUIShows.Length)
        {
            rabbitI = 0;
        }
        showDetials(false);
    }

    //点击角色特殊动作
    public void BtnClickRabbit()
    {
        roleUIShow.ShowUISpecialIdle(RoleType.T_Rabbit, rabbitI);
    }
}
