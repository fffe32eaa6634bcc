/*
 * Shows a single-item purchase popup for one of five gift items and completes the purchase. The
 * static OpenPanel fetches the panel from UiMgr on first use and caches it in self. openPanel then
 * stores the item, role and success callback and refreshes the display, and BtnBuy later reads
 * those stored values to choose how to pay. On a successful payment the panel closes before the
 * callback runs; on failure it stays open.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelGiftNoNormal : PanelBase
{
    public const string panelName = "PanelGiftNoNormal";

    /// <summary>
    /// Cached instance, created by OpenPanel on first use and reused on later calls.
    /// </summary>
    public static PanelGiftNoNormal self = null;

    [HeaderAttribute("按钮")]
    public GameObject btnBuyObj;
    public GameObject btnBackObj;

    public Text buyText;

    public GameObject[] giftShows;

    int itemId = 0;

    RoleType roleType;
    int roleI;
    Action successAction;

    /// <summary>
    /// True only when the panel has been created and its GameObject is active.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(ItemEnum itemId, RoleType roleType, int roleI, Action successAction)
    {
        // Forwards to the int overload with the enum converted to its numeric item id.
        OpenPanel((int)itemId, roleType,roleI, successAction);
    }
    static Action pm;

    public static void OpenPanel(int itemId, RoleType roleType, int roleI = 0, Action successAction = null)
    {
        if (self == null)
        {
            Transform goPanel = UiMgr.self.GetPanel(panelName, (int)UiMgr.uiCanvasType.Pop);
            if (goPanel)
            {
                self = goPanel.GetComponent<PanelGiftNoNormal>();
            }
        }
        self.openPanel(itemId, roleType, roleI, successAction);
    }

    void Awake()
    {
        AddEventListener(btnBackObj, btnBuyObj);
    }

    void openPanel(int itemId, RoleType roleType, int roleI, Action successAction)
    {
        this.itemId = itemId;
        this.roleType = roleType;
        this.roleI = roleI;
        this.successAction = successAction;

        this.gameObject.SetActive(true);
        ShowDetials();
    }

    void ShowDetials()
    {

        // Every preview is hidden first, so only the entry matching itemId stays visible; an id
        // outside 113–117 leaves all of them hidden and buyText unchanged.
        for (int i = 0; i < giftShows.Length; i++)
        {
            giftShows[i].SetActive(false);
        }
        // Ids 113 to 117 map to giftShows indices 0 to 4, so the array needs at least five
        // entries.
        switch (itemId)
        {
            case 113:
                buyText.text = "花费十二元购买当前角色一键满级";
                giftShows[0].SetActive(true);
                break;
            case 114:
                buyText.text = "花费六元购买金币60000";
                giftShows[1].SetActive(true);
                break;
            case 115:
                buyText.text = "花费十八元购买金币200000";
                giftShows[2].SetActive(true);
                break;
            case 116:
                buyText.text = "花费二元购买钻石20";
                giftShows[3].SetActive(true);
                break;
            case 117:
                buyText.text = "花费十二元购买钻石180";
                giftShows[4].SetActive(true);
                break;
        }
    }


    public void exitPanel()
    {
        this.gameObject.SetActive(false);
    }


    protected override void OnButtonClick(GameObject go)
    {

        // Both buttons play the same click sound.
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBackObj)
        {
            BtnBack();
        }
        else if (go == btnBuyObj)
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
        // Ids 114 and 115 go through CallBuyItemCharge with 2 as the third argument, and 116 and
        // 117 with 1; every branch closes the panel before running successAction.
        if (itemId == 114 || itemId == 115)
        {
            Payment.GetInstance.CallBuyItemCharge(itemId, (payResult, num, payType) =>
            {
                if (payResult.code == PayResultCode.Success)
                {
                    exitPanel();
                    if (successAction != null)
                    {
                        successAction();
                    }
                }
            }, 2, 1);
        }
        else if (itemId == 116 || itemId == 117)
        {
            Payment.GetInstance.CallBuyItemCharge(itemId, (payResult, num, payType) =>
            {
                if (payResult.code == PayResultCode.Success)
                {
                    exitPanel();
                    if (successAction != null)
                    {
                        successAction();
                    }
                }
            }, 1, 1);
        }
        else if (itemId == 113)
        {
            // Id 113 instead asks Data to max out the stored roleType and roleI; its failure
            // callback does nothing, so the panel stays open.
            Data.self.maxLVGameRoleBuy(roleType, roleI, () =>
             {
                 exitPanel();
                 if (successAction != null)
                 {
                     successAction();
                 }
             }, () =>
             {
             });

        }

    }
}
