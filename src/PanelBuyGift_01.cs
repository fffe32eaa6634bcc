/*
 * Runs a one-off gift purchase panel that exists as two prefab instances, one per gift item, and
 * grants the gift's contents once per save. OpenPanel picks the instance by index, caches it in a
 * matching static field and passes on a success callback. BtnBuy charges the item; on success,
 * BuyBack adds the rewards and saves the owned flag, then the panel closes and the callback runs.
 * Other shop code reads the static owned flags to show these gifts as bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBuyGift_01 : PanelBase {

    public const string panelName = "PanelGift_0.1";
    public const string panelName_001 = "PanelGift_0.01";
    /// <summary>
    /// These are the cached instances: self for index 0 and panelBuyGift_001 for index 1. OnDestroy
    /// clears whichever one matches the item this instance sells.
    /// </summary>
    public static PanelBuyGift_01 self;
    public static PanelBuyGift_01 panelBuyGift_001;
    public ItemEnum giftItemID;

    public GameObject btnBack;
    public GameObject btnBuy;
    public Text buyPriceTX;
    private int itemID;
    private LPayItem payItem;
    //是否已经购买或者领取
    public static bool beBuyGiftQGLW;
    public static bool beBuyGift001;
    private System.Action successAction;
    /// <summary>
    /// Index 0 opens the panel named panelName and index 1 opens the one named panelName_001; any
    /// other index does nothing.
    /// </summary>
    public static void OpenPanel(int index,System.Action successAction = null) {
        if (index == 0) {
            if (self == null) {
                Transform panelTF = UiMgr.self.GetPanel(panelName);
                if (panelTF) {
                    self = panelTF.GetComponent<PanelBuyGift_01>();
                }
            }
            self.openPanel(successAction);
        }
        else if(index == 1) {
            if (panelBuyGift_001 == null) {
                Transform panelTF = UiMgr.self.GetPanel(panelName_001);
                if (panelTF) {
                    panelBuyGift_001 = panelTF.GetComponent<PanelBuyGift_01>();
                }
            }
            panelBuyGift_001.openPanel(successAction);
        }
    }

    void Awake() {
        itemID = (int)giftItemID;

        AddEventListener(btnBack, btnBuy);
        payItem = PaymentConfig.GetPayConfigItem(itemID, 1, DealPayReason.Standard);
        // On the UUC build channel, the cached pay item's price is set to 1 before the label is
        // written.
        if (InitSet.self.buildChannel == BuildChannnel.UUC) {
            payItem.priceInRMB = 1;
        }
        buyPriceTX.text = payItem.priceInRMB + "元购买";
    }

    void OnDestroy() {
        if (itemID == (int)ItemEnum.QIANGGUO) {
            self = null;
        }
        else if (itemID == (int)ItemEnum.Gift_Limit) {
            panelBuyGift_001 = null;
        }
    }

    public void openPanel(System.Action successAction = null) {
        gameObject.SetActive(true);
        // The callback is stored on each open, so a later open with no callback replaces an
        // earlier one with null.
        this.successAction = successAction;
        if (doUiAniMgr) {
            doUiAniMgr.SetInit(false);
            doUiAniMgr.SetDoAni();
        }
    }

    public void exitPanel() {
        gameObject.SetActive(false);
    }

    protected override void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (btnBack && go == btnBack) {
            BtnBack();
        }
        else if (btnBuy && go == btnBuy) {
            BtnBuy();
        }
    }

    public override void BtnBack() {
        exitPanel();
    }

    public void BtnBuy() {
        Payment.GetInstance.CallBuyItemCharge(itemID, delegate (PayResult payResult, int num, int payType) {
            if (payResult.code == PayResultCode.Success) {
                BuyBack(itemID);
                exitPanel();
                if (successAction != null) {
                    successAction();
                }
            }
        }, itemID, 1, LPayReason.Standard, true);
    }

    /// <summary>
    /// Once an item's owned flag is set, repeat calls return early, so a second success grants
    /// nothing. QIANGGUO adds 18 diamonds, 8888 gold and 18 unlock cards, and Gift_Limit adds 10
    /// diamonds and 8888 gold. Any other id is ignored.
    /// </summary>
    public static void BuyBack(int itemID) {
        if (itemID == (int)ItemEnum.QIANGGUO) {
            if (beBuyGiftQGLW) {
                return;
            }
            GameDataSave.BuyItem((int)ItemEnum.QIANGGUO);
            LItemManager.Instance.AddItem((int)ItemEnum.Diamond, 18);
            LItemManager.Instance.AddItem((int)ItemEnum.Gold, 8888);
            LItemManager.Instance.AddItem((int)ItemEnum.Card_UNLOCK, 18);
            Data.self.ShowUpdateUI();
            beBuyGiftQGLW = true;
            LPlayerUtils.Save("beBuyGiftQGLW", beBuyGiftQGLW ? 1 : 0);
        }
        else if (itemID == (int)ItemEnum.Gift_Limit) {
            if (beBuyGift001) {
                return;
            }
            GameDataSave.BuyItem((int)ItemEnum.Gift_Limit);
            LItemManager.Instance.AddItem((int)ItemEnum.Diamond, 10);
            LItemManager.Instance.AddItem((int)ItemEnum.Gold, 8888);
            Data.self.ShowUpdateUI();
            beBuyGift001 = true;
            LPlayerUtils.Save("beBuyGift001", beBuyGift001 ? 1 : 0);
        }
    }
}
