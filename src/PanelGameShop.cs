/*
 * Hosts the shop with three tabs for gold, diamonds and gifts, showing one tab's scroll view at a
 * time. OpenPanel finds the panel once and caches it in self, and every open resets to the gold
 * tab. Because GiftScrollView rebuilds in OnEnable, switching to the gift tab refreshes its list.
 */
using UnityEngine;

public class PanelGameShop : PanelBase {
    public static PanelGameShop self;
    public static string panelName = "Shop";
    /// <summary>
    /// Returns true only while the cached panel exists and its GameObject is active.
    /// </summary>
    public static bool bePanelActive() {
        if (self == null || !self.gameObject.activeSelf) {
            return false;
        }
        return true;
    }

    public GoldScrollView goldScrollView;
    public DiamondScrollView diamondScrollView;
    public GiftScrollView giftScrollView;

    public static void OpenPanel() {
        if (self == null) {
            Transform panelTF = UiMgr.self.GetPanel(panelName);
            if (panelTF) {
                self = panelTF.GetComponent<PanelGameShop>();
            }
        }
        self.openPanel();
    }

    void Awake() {
        self = this;
        SetControlPhoneBack();
    }

    public void openPanel() {
        gameObject.SetActive(true);
        ShowViewIndex(0);
    }

    public void exitPanel() {
        gameObject.SetActive(false);
    }

    public override void BtnBack() {
        // Before closing, logs a back-button page event that names whichever of the tank, plane or
        // chapter selection screens is active, checked in that order.
        if (PanelSelectTank.bePanelActive()) {
            AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "主角选择界面");
        } else if (PanelSelectPlane.bePanelActive()) {
            AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "载具选择界面");
        } else if (PanelSelectChapter.bePanelActive()) {
            AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "关卡界面");
        }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        exitPanel();
    }

    public void BtnGold() {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        ShowViewIndex(0);
    }

    public void BtnDiamond() {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        ShowViewIndex(1);
    }

    public void BtnGift() {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        ShowViewIndex(2);
    }

    /// <summary>
    /// All three views are hidden first, and any index other than 0 or 1 shows the gift view.
    /// </summary>
    public void ShowViewIndex(int index) {
        goldScrollView.gameObject.SetActive(false);
        diamondScrollView.gameObject.SetActive(false);
        giftScrollView.gameObject.SetActive(false);
        if (index == 0) {
            goldScrollView.gameObject.SetActive(true);
        } else if (index == 1) {
            diamondScrollView.gameObject.SetActive(true);
        } else {
            giftScrollView.gameObject.SetActive(true);
        }
    }
}
