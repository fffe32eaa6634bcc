/*
 * Offers to buy back the missing units of item 3, the ID EnargyMgr regenerates, at HEART_COST_NUM
 * of item 1 per unit. showDetials runs on every enable, so the amounts reflect the count when the
 * panel opens. BtnBuy charges for the heartnum stored at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelHeartTips : PanelBase
{
    public const string panelName = "PanelheartTips";
    public static PanelHeartTips self;
    public int HEART_COST_NUM;

    public Text tipWord;
    public SpriteNumber buyHeartNums;
    public SpriteNumber costDiamondNums;
    public Button btnBack;
    public Button btnBuy;

    private int heartnum;
    static System.Action callback;

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform _tran = UiMgr.self.GetPanel(panelName);
            if (_tran)
            {
                self = _tran.GetComponent<PanelHeartTips>();
            }
        }
        self.openPanel();
    }

    void Awake()
    {
        AddEventListener(btnBack.gameObject, btnBuy.gameObject);
    }

    void OnDestroy()
    {
        self = null;
    }

    void OnEnable()
    {
        showDetials();
    }

    public void openPanel()
    {
        gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    void showDetials()
    {
        tipWord.text = "购买1体力需要" + HEART_COST_NUM + "钻石";

        // Example: MAX_NUM 5 with 2 owned gives heartnum 3, and with HEART_COST_NUM 10 a cost of
        // 30.
        heartnum = EnargyMgr.self.MAX_NUM - LItemManager.Instance.GetItem(3).Count;

        buyHeartNums.setNumber(heartnum);

        costDiamondNums.setNumber(heartnum * HEART_COST_NUM);
    }

    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuy.gameObject)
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
        LogData logData = LogData.Get(LPayReason.courseLevel, 3, 1);
        // On success the units go through AddEnargy, which stops the regeneration timer once the
        // cap is reached, and the data is saved before the panel closes. If UseItem fails, a
        // purchase panel opens instead, chosen by CheckSpecialUser.
        if (LItemManager.Instance.UseItem(1, heartnum * HEART_COST_NUM, logData))
        {
            EnargyMgr.self.AddEnargy(heartnum);
            Data.self.SetSaveData();
            exitPanel();
        }
        else
        {
            if (Data.self.CheckSpecialUser())
            {
                PanelGiftNoNormal.OpenPanel(117, RoleType.T_Sheep, 0, ()=> { return; });
            }
            else
            {
                PanelRMBTips.OpenPanel(117, 3, null);
            }
        }
    }
}
