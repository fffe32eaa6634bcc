/*
 * Drives two popup prefabs that sell a car role: roleI 5 uses the Pop canvas panel, and any other
 * roleI the TopPop panel. Each panel is cached in its own static field and cleared in OnDestroy.
 * openPanel stores the role, the callback and an optional role transform. With roleI 4 it also
 * takes over the UP and BG canvases, and a supplied transform moves the background onto the BG
 * canvas. exitPanel undoes those canvas changes, and when a transform was given it hides that
 * transform and declares the game won. Opening with beSuccessPop pauses time until exit, which
 * then opens the success panel.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelPushBuyCar : PanelBase
{
    public const string panelName_ZS = "PanelPushZhanShenJiJia";
    public const string panelName_XJ = "PanelPushXinJiJiJia";
    static public PanelPushBuyCar panelPushBuyCar_ZSJJ = null;
    static public PanelPushBuyCar panelPushBuyCar_XJJJ = null;

    /// <summary>
    /// Set while the roleI 4 panel is open with a role transform; every exit clears it.
    /// </summary>
    static public bool bePushXJJJ = false;

    public RoleType roleType;
    public int roleI;

    public GameObject btnBack;
    public GameObject btnBuy;

    public RoleUiShowSingle roleUiShowSingle;
    public Text costBuy_YG;
    public Text buyDestial;

    public GameObject XJ_QiangDuo;

    /// <summary>
    /// Background that openPanel moves between bgParent and the BG canvas; if no bgParent is
    /// assigned, Awake uses the object's original parent.
    /// </summary>
    public GameObject curBGObject;
    public Transform bgParent;

    LPayItem payItem;
    int roleItemID = 0;

    Action successAction;
    private Transform roleTF;

    bool beSuccessPop;

    public static void OpenPanel(int roleI, bool beSuccessPop = false, Action successAction = null, Transform _roleTF = null)
    {
        if (roleI == 5)
        {
            if (panelPushBuyCar_ZSJJ == null)
            {
                Transform goPanel = UiMgr.self.GetPanel(panelName_ZS, (int)UiMgr.uiCanvasType.Pop);
                if (goPanel)
                {
                    panelPushBuyCar_ZSJJ = goPanel.GetComponent<PanelPushBuyCar>();
                }
            }
            panelPushBuyCar_ZSJJ.openPanel(roleI, beSuccessPop, successAction, null);
        }
        else
        {
            if (panelPushBuyCar_XJJJ == null)
            {
                Transform goPanel = UiMgr.self.GetPanel(panelName_XJ, (int)UiMgr.uiCanvasType.TopPop);
                if (goPanel)
                {
                    panelPushBuyCar_XJJJ = goPanel.GetComponent<PanelPushBuyCar>();
                }
            }
            panelPushBuyCar_XJJJ.openPanel(roleI, beSuccessPop, successAction, _roleTF);
        }
    }
   
    void Awake()
    {
        AddEventListener(btnBack, btnBuy);
        if (roleUiShowSingle)
        {
            roleUiShowSingle.SetInit();
        }

        // Price and description are derived from roleI as it stands when Awake runs, so that value
        // must match the car the panel sells.
        roleItemID = ItemID.GetRoleItemID(RoleType.T_Car, roleI);
        payItem = PaymentConfig.GetPayConfigItem(roleItemID, 1, DealPayReason.Shop);
        string mes = payItem.priceInRMB + "元购买";
        costBuy_YG.text = mes;

        // The description truncates the price to an int, so 12.5 shows as 12, while costBuy_YG
        // keeps the full value.
        string mes2 = LItemManager.Instance.GetItem(roleItemID).name + ",仅需" + (int)payItem.priceInRMB + "元即可拥有";
        buyDestial.text = mes2;
        if (curBGObject && bgParent == null)
        {
            bgParent = curBGObject.transform.parent;
        }
    }
    private void OnDestroy()
    {
        // Clears only the static matching this roleI, 5 or 4; any other value leaves both statics
        // set.
        if (roleI == 5)
        {
            panelPushBuyCar_ZSJJ = null;
        }
        else if (roleI == 4)
        {
            panelPushBuyCar_XJJJ = null;
        }
    }

    public void openPanel(int _roleI, bool _beSuccessPop, Action _successAction, Transform _roleTF)
    {
        roleI = _roleI;
        successAction = _successAction;
        roleTF = _roleTF;

        beSuccessPop = _beSuccessPop;
        gameObject.SetActive(true);
        if (roleI == 4)
        {
            UiMgr.self.uiCanvas_UP.SetShow(true);
            if (_roleTF != null)
            {
                bePushXJJJ = true;
                UiMgr.self.uiCanvas_BG.SetShow(true);
                // Reparents only when needed and zeroes the local position, so the background sits
                // at the BG canvas origin.
                if (curBGObject && curBGObject.transform.parent != UiMgr.self.uiCanvas_BG.transform)
                {
                    curBGObject.transform.SetParent(UiMgr.self.uiCanvas_BG.transform);
                    curBGObject.transform.localPosition = Vector3.zero;
                }
            }
            else
            {
                if (curBGObject && curBGObject.transform.parent != bgParent)
                {
                    // Moves the background back under bgParent and resets it to that parent's
                    // origin.
                    curBGObject.transform.SetParent(bgParent, false);
                    curBGObject.transform.localPosition = Vector3.zero;
                }
            }

        }
        ShowDetials();
        // Only exitPanel undoes this pause.
        if (beSuccessPop)
        {
            TimeScale.SetPause(true);
        }
    }

    public void exitPanel()
    {
        bePushXJJJ = false;
        gameObject.SetActive(false);
        if (roleI == 4)
        {
            UiMgr.self.uiCanvas_BG.SetInit();
            UiMgr.self.uiCanvas_UP.SetInit();

            // With a role transform, closing hides that transform, sets Data.self.isGameWin and
            // shows the win screen through GamePanel.
            if (roleTF)
            {
                roleTF.gameObject.SetActive(false);
                Data.self.isGameWin = true;
                GamePanel.self.showGameWin();
            }

        }
        if (beSuccessPop)
        {
            TimeScale.SetPause(false);
            PanelGameSuccess.OpenPanel();
        }
    }
    void ShowDetials()
    {
        // Clicks are blocked while the intro animation replays; a callback scheduled through
        // Tool.SetCoroutine with 0.5 turns them back on.
        canClick = false;
        if (doUiAniMgr)
        {
            doUiAniMgr.SetInit(false);
            doUiAniMgr.SetDoAni();
        }



        // Without a role transform the preview model is shown in gift mode; with one, XJ_QiangDuo
        // is shown instead.
        roleUiShowSingle.gameObject.SetActive(roleTF == null);

        if (roleTF == null)
        {
            roleUiShowSingle.SetGiftShow(true);
        }



        if (XJ_QiangDuo)
        {
            XJ_QiangDuo.SetActive(roleTF != null);
        }


       

        Tool.SetCoroutine(this, () =>
        {
            canClick = true;
        }, 0.5f);


    }

    protected override void OnButtonClick(GameObject go)
    {
        if (!canClick)
        {
            return;
        }

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuy)
        {
            BtnBuy();
        }
    }
    public override void BtnBack()
    {
        exitPanel();
    }

    public void BtnBuy()
    {
        Payment.GetInstance.CallBuyItemCharge(roleItemID, (payResult, num, payType) =>
        {
            if (payResult.code == PayResultCode.Success)
            {
                // Ownership is saved before exitPanel, so the success panel and successAction run
                // after the car is recorded.
                GameDataSave.BuyRole(RoleType.T_Car, roleI);

                exitPanel();
                if (successAction != null)
                {
                    successAction();
                }

            }
        }, roleItemID, 1);
    }
}
