/*
 * Top bar showing the diamond, coin and energy counts from LItemManager items 1, 2 and 3, with
 * buttons that open the shop or the energy panel. While enabled it subscribes showTopData to
 * Data.self.ItemChangedHandler. Cached counts make it rewrite a Text only when that count changed.
 * While energy is zero or less, Update replaces the energy text once a second with EnargyMgr's
 * time string. The energy button is hidden while the tank or plane selection panel is active.
 */
using UnityEngine;
using UnityEngine.UI;
using LSDK;
using GMGSDK;

public class TopCompent : MonoBehaviour
{
    public Text diamondTX;
    public Text coinsTX;
    public Text enargyTX;
    public Button diamondBtn;
    public Button coinsBtn;
    public Button enargyBtn;

    public OnEvent DiamondChangeEvent;

    /// <summary>
    /// -1 never matches a real count, so the first showTopData writes every text. OnEnable resets
    /// them for the same reason.
    /// </summary>
    private int diamondnum = -1, coinsnum = -1, enargynum = -1;
    private float updateTm;
    private readonly float updateCD = 1f;

    void Awake()
    {
        diamondBtn.onClick.AddListener(BtnDiamond);
        coinsBtn.onClick.AddListener(BtnCoins);
        enargyBtn.onClick.AddListener(BtnEnargy);

        // Assigned here but not invoked in this class. Any event it receives refreshes the whole
        // bar.
        DiamondChangeEvent = (tag, gameEvent) =>
        {
            showTopData();
        };
    }

    void OnEnable()
    {
        diamondnum = -1;
        coinsnum = -1;
        enargynum = -1;

        // Subscribed here and removed in OnDisable, so re-enabling never adds a second handler.
        Data.self.ItemChangedHandler += showTopData;

        showTopData();
        if (PanelSelectTank.bePanelActive() || PanelSelectPlane.bePanelActive())
        {
            if (enargyBtn.gameObject.activeSelf)
            {
                enargyBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!enargyBtn.gameObject.activeSelf)
            {
                enargyBtn.gameObject.SetActive(true);
            }
        }
    }

    void OnDisable()
    {
        Data.self.ItemChangedHandler -= showTopData;
    }

    void Update()
    {
        if (enargynum <= 0)
        {
            // updateTm starts at 0, so the countdown text is written on the first frame after
            // energy runs out.
            if (Tool.time >= updateTm)
            {
                updateTm = Tool.time + updateCD;

                enargyTX.text = EnargyMgr.self.getSubTime();
            }
        }

        if (PanelSelectTank.bePanelActive() || PanelSelectPlane.bePanelActive())
        {
            if (enargyBtn.gameObject.activeSelf)
            {
                enargyBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!enargyBtn.gameObject.activeSelf)
            {
                enargyBtn.gameObject.SetActive(true);
            }
        }
    }

    public void showTopData()
    {
        int diamond = LItemManager.Instance.GetItem(1).Count;
        int coins = LItemManager.Instance.GetItem(2).Count;
        if (diamondnum != diamond)
        {
            diamondnum = diamond;
            diamondTX.text = diamond.ToString();
        }
        if (coinsnum != coins)
        {
            coinsnum = coins;
            coinsTX.text = coins.ToString();
        }

        // With no energy the text is left to Update's countdown, but the cache is still updated.
        // When energy rises above zero again, the cache differs and the count is written.
        if (LItemManager.Instance.GetItem(3).Count > 0)
        {
            if (enargynum != LItemManager.Instance.GetItem(3).Count)
            {
                enargynum = LItemManager.Instance.GetItem(3).Count;
                enargyTX.text = LItemManager.Instance.GetItem(3).Count.ToString();
            }
        }
        else
        {
            enargynum = LItemManager.Instance.GetItem(3).Count;
        }
    }

    public void BtnDiamond()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "钻石", "商店");
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        PanelGameShop.OpenPanel();
        // View 1 is used for diamonds and view 0 for coins.
        PanelGameShop.self.ShowViewIndex(1);
    }

    public void BtnCoins()
    {
        AldeniaManager.GetInstance.SendPageLog(false, "金币", "商店");
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        PanelGameShop.OpenPanel();
        PanelGameShop.self.ShowViewIndex(0);
    }

    public void BtnEnargy()
    {
        // Below MAX_NUM the refill panel opens. At or above it, only a "full" tip is shown.
        if (LItemManager.Instance.GetItem(3).Count < EnargyMgr.self.MAX_NUM)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            PanelHeartTips.OpenPanel();
        }
        else
        {
            UiMgr.self.panelShowTips.ShowWordTips("当前体力已满!");
        }
    }
}
