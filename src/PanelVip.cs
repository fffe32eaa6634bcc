/*
 * Sells VIP tiers through one of three panel prefabs, chosen by the VIPShowType passed to
 * OpenPanel: a combined panel, or one panel per tier, each cached in its own static field. Each
 * vipDetialList entry ties an item to a buy button, an owned marker and a detail sub-panel, and
 * ShowDetials swaps button and marker according to ownership. A successful payment goes through
 * the static BuyVip, which grants each tier's rewards once. The buttons are then refreshed, and
 * single-tier panels close themselves. Closing always runs the stored callback, whether or not
 * anything was bought.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelVip : PanelBase
{
    public const string panelName_ALL = "PanelVIP";
    public const string panelName_HJ = "PanelVIP_Gold";
    public const string panelName_ZZ = "PanelVIP_ZhiZun";

    /// <summary>
    /// Cached panel per show type; OpenPanel fills each one from UiMgr on first use.
    /// </summary>
    static public PanelVip panelVip_ALL = null;
    static public PanelVip panelVip_HJ = null;
    static public PanelVip panelVip_ZZ = null;

    /// <summary>
    /// Type set on this prefab in the Inspector; BtnVIP uses it to decide whether to close after a
    /// purchase, independent of the type passed to OpenPanel.
    /// </summary>
    public VIPShowType showType = VIPShowType.全部;

    [Serializable]
    public enum VIPShowType
    {
        全部,
        黄金VIP,
        超级至尊VIP
    }

    [HeaderAttribute("VipDetial")]
    [SerializeField]
    public VipShowDetial[] vipDetialList;

    [Serializable]
    public class VipShowDetial
    {
        public ItemEnum vipEnum;
        public GameObject btnVip;
        public GameObject hasBuy;
        public BuyVipPanel buyVipPanel;
    }


    /// <summary>
    /// Checks only the combined panel; the single-tier panels are not checked.
    /// </summary>
    public static bool bePanelActive()
    {
        if (panelVip_ALL == null || !panelVip_ALL.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    [HeaderAttribute("按钮")]
    public GameObject btnBack;
    bool beGameSuccessPop;
    Action successAction;
    /// <summary>
    /// Guard flags for BuyVip, set on the first grant of each tier and saved through LPlayerUtils.
    /// </summary>
    public static bool beBuyVip1 = false;
    public static bool beBuyVip2 = false;

    public static void OpenPanel(VIPShowType showType, bool gamesuccesspop = false, Action successAction=null)
    {
        if (showType == VIPShowType.全部)
        {
            if (panelVip_ALL == null)
            {
                Transform goPanel = UiMgr.self.GetPanel(panelName_ALL, (int)UiMgr.uiCanvasType.Pop);
                if (goPanel)
                {
                    panelVip_ALL = goPanel.GetComponent<PanelVip>();
                }
            }
            panelVip_ALL.openPanel(gamesuccesspop, successAction);
        }
        else
        if (showType == VIPShowType.黄金VIP)
        {
            if (panelVip_HJ == null)
            {
                Transform goPanel = UiMgr.self.GetPanel(panelName_HJ, (int)UiMgr.uiCanvasType.Pop);
                if (goPanel)
                {
                    panelVip_HJ = goPanel.GetComponent<PanelVip>();
                }
            }
            panelVip_HJ.openPanel(gamesuccesspop, successAction);
        }       
        else 
        if (showType == VIPShowType.超级至尊VIP)
        {
            if (panelVip_ZZ == null)
            {
                Transform goPanel = UiMgr.self.GetPanel(panelName_ZZ, (int)UiMgr.uiCanvasType.Pop);
                if (goPanel)
                {
                    panelVip_ZZ = goPanel.GetComponent<PanelVip>();
                }
            }
            panelVip_ZZ.openPanel(gamesuccesspop, successAction);
        }
    }

    public void Awake()
    {
        // Every entry's buy button gets a listener; OnButtonClick finds the entry again by
        // comparing the clicked object.
        for (int i = 0; i < vipDetialList.Length; i++)
        {
            AddEventListener(vipDetialList[i].btnVip);
        }
        AddEventListener(btnBack);
    }

    public void openPanel(bool gamesuccesspop, Action _successAction)
    {
        successAction = _successAction;
        this.gameObject.SetActive(true);
        beGameSuccessPop = gamesuccesspop;
        ShowDetials(false);
        if (beGameSuccessPop)
        {
            TimeScale.SetPause(true);
        }
    }

    public void exitPanel()
    {
        this.gameObject.SetActive(false);
        if (beGameSuccessPop)
        {
            TimeScale.SetPause(false);
            PanelGameSuccess.OpenPanel();
        }

        // Runs on every close, purchase or not, unlike the buy panels, which call back only on
        // success.
        if (successAction!=null)
        {
            successAction();
        }
    }

    void ShowDetials(bool beOnlyRefeshBtn)
    {
        for (int i = 0; i < vipDetialList.Length; i++)
        {
            // Owned items show the marker and hide the button; null slots are skipped, so an entry
            // may leave either one out.
            if (GameDataSave.BeHas((int)vipDetialList[i].vipEnum))
            {
                if (vipDetialList[i].btnVip)
                {
                    vipDetialList[i].btnVip.SetActive(false);
                }
                if (vipDetialList[i].hasBuy)
                {
                    vipDetialList[i].hasBuy.SetActive(true);
                }
            }
            else
            {
                if (vipDetialList[i].btnVip)
                {
                    vipDetialList[i].btnVip.SetActive(true);
                }
                if (vipDetialList[i].hasBuy)
                {
                    vipDetialList[i].hasBuy.SetActive(false);
                }
            }
            // The refresh after a purchase passes true, which redraws only the buttons and
            // markers.
            if (!beOnlyRefeshBtn && vipDetialList[i].buyVipPanel)
            {
                vipDetialList[i].buyVipPanel.ShowDetials();
            }
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else
        {
            for (int i = 0; i < vipDetialList.Length; i++)
            {
                // There is no break, so every entry that uses the clicked button starts its own
                // purchase.
                if (vipDetialList[i].btnVip == go)
                {
                    BtnVIP((int)vipDetialList[i].vipEnum);
                }
            }
        }
    }

    public override void BtnBack()
    {
        exitPanel();
    }

    public void BtnVIP(int itemID)
    {
        // Already owned items return early, so no second charge starts.
        if (GameDataSave.BeHas(itemID))
        {
            return;
        }

        Payment.GetInstance.CallBuyItemCharge(itemID, (payResult, num, payType) =>
        {
            if (payResult.code == PayResultCode.Success)
            {
                BuyVip(itemID);

                ShowDetials(true);
                // Single-tier panels close after a purchase; the combined panel stays open and
                // still offers the other tier.
                if (showType == VIPShowType.黄金VIP || showType == VIPShowType.超级至尊VIP)
                {
                    exitPanel();
                }
            }
        }, itemID, 1);
    }

    public static void BuyVip(int itemID)
    {

        // Item_6 grants sheep role 2 if it is missing, 30 diamonds, and marks Item_6 as owned;
        // Item_7 grants car role 5 and 200 diamonds; any other id grants nothing.
        if (itemID == (int)ItemEnum.Item_6)//黄金VIP
        {
            // While the static flag is set, repeated calls grant nothing; the save stores the flag
            // as 1.
            if (!beBuyVip1)
            {
                beBuyVip1 = true;
                LPlayerUtils.Save("beBuyVip1", beBuyVip1 ? 1 : 0);
                if (!GameDataSave.BeHas(RoleType.T_Sheep, 2))
                {
                    GameDataSave.BuyRole(RoleType.T_Sheep, 2);
                }

                LItemManager.Instance.AddItem((int)ItemEnum.Item_钻石, 30);
                GameDataSave.BuyItem((int)ItemEnum.Item_6);
            }
        }
        else if (itemID == (int)ItemEnum.Item_7)//超级至尊VIP
        {
            if (!beBuyVip2)
            {
                beBuyVip2 = true;
                LPlayerUtils.Save("beBuyVip2", beBuyVip2 ? 1 : 0);

                if (!GameDataSave.BeHas(RoleType.T_Car, 5))
                {
                    GameDataSave.BuyRole(RoleType.T_Car, 5);
                }

                LItemManager.Instance.AddItem((int)ItemEnum.Item_钻石, 200);
                GameDataSave.BuyItem((int)ItemEnum.Item_7);
            }
        }
    }
}
