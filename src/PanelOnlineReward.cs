/*
 * One-time online reward panel, opened by the main menu when there is no internet. The claim flag
 * is static and persisted in PlayerPrefs. It is written after a claim, and is only read back when
 * getOnlineRewardData is called. Whether the player claims or closes the panel, it then hands off
 * to PanelBanHao or the seven-day login, the same chain the main menu runs when online.
 */
using UnityEngine;
public class PanelOnlineReward : MonoBehaviour
{
    /// <summary>
    /// Starts false and only changes on a claim or a call to getOnlineRewardData.
    /// </summary>
    public static bool hasGetOnlineReward = false;

    public static PanelOnlineReward self;
    public static string panelName = "PanelOnlineReward";

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf) { return false; }
        return true;
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(panelName, (int)UiMgr.UiMgrPanelLayerType.NORMAL);
            if (panelTF) { self = panelTF.GetComponent<PanelOnlineReward>(); }
        }
         self.openPanel();
    }
    void Awake()
    {
        self = this;
    }
    void OnEnable()
    {
        // Registration on enable and removal on disable keep the depth order paired with each show
        // and hide.
        UiDepth.self.SetPanelDepthOrder(this.gameObject);
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
    }

    public void openPanel()
    {
        gameObject.SetActive(true);
    }

    public void BtnReward()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        Payment.GetInstance.InitOperator(false);

        if (hasGetOnlineReward)
        {
            gameObject.SetActive(false);
            UiMgr.self.panelShowTips.ShowWordTips("在线奖励已领取");

            if (!PanelBanHao.OpenPanel())
            {
                PanelSevenLogin.showSevenLogin();
            }
        }
        else
        {
            // The first claim sets the flag, adds 100 coins and saves. Any later press only shows
            // the already-claimed tip.
            hasGetOnlineReward = true;

            LItemManager.Instance.AddItem((int)LBaseData.DataType.DataCoin, 100);
            saveOnlineRewardData();
            gameObject.SetActive(false);
            UiMgr.self.panelShowTips.ShowWordTips("领取成功");

            if (!PanelBanHao.OpenPanel())
            {
                PanelSevenLogin.showSevenLogin();
            }
        }
    }

    public void BtnBack()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        gameObject.SetActive(false);

        if (!PanelBanHao.OpenPanel())
        {
            PanelSevenLogin.showSevenLogin();
        }

        Payment.GetInstance.InitOperator();
    }

    public static void saveOnlineRewardData()
    {
        PlayerPrefs.SetString("hasGetOnlineReward", (hasGetOnlineReward == false) ? "0" : "1");
    }

    public static void getOnlineRewardData()
    {
        // Any stored value other than "1", including an absent key, reads as not claimed.
        hasGetOnlineReward = (PlayerPrefs.GetString("hasGetOnlineReward") == "1") ? true : false;
    }
}
