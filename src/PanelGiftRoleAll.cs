/*
 * Runs two copies of one offer panel for pay item 111, chosen by OpenPanel's type. Type 0 uses
 * panelName and the static self; any other value uses panelName_1 and self_1, and showType tells
 * OnDestroy which static to clear. Awake clones one driver per RoleGiftShow entry from
 * PanelCarport.self.driverCreate and places it under that entry's showPos. OnEnable hides each
 * clone and shows it again after its own delay, replays the entry animation and pauses time while
 * GamePanel is active; OnDisable unpauses. After an OK payment, BuyBack grants every sheep role
 * plus items 2 and 1, the panel closes and the callback runs.
 */
using LSDK;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GMGSDK;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class PanelGiftRoleAll : PanelBase
{

    public const string panelName = "PanelGiftRoleAll_25";

    public const string panelName_1 = "PanelGiftRoleAll_25_2";

    public static PanelGiftRoleAll self = null;

    public static PanelGiftRoleAll self_1 = null;

    /// <summary>
    /// Has to match the type the copy is opened with, 0 or any other value, so that OnDestroy
    /// clears the matching static reference.
    /// </summary>
    public int showType;

    public GameObject btnBack;

    /// <summary>
    /// A second back button; OnButtonClick handles it exactly like btnBack.
    /// </summary>
    public GameObject btnBack1;

    public GameObject btnBuy;

    public Text costBuy_YG;
    public Text buyDestial;

    /// <summary>
    /// Each entry gets a cloned driver in Awake, stored in its uiDriver and reused by every
    /// OnEnable.
    /// </summary>
    public RoleGiftShow[] roleGiftShowPos;

    bool beSuccessPop = false;
    LPayItem payItem = null;

    System.Action successAction = null;

    private int itemID;

    /// <summary>
    /// Static flag; once true, BuyBack returns at once and CheckBuy returns true.
    /// </summary>
    public static bool beBuyGiftCJ = false;

    public static bool bePanelActive()
    {
        // True if either copy exists and is active.
        if (self != null && self.gameObject.activeSelf) return true;
        if (self_1 != null && self_1.gameObject.activeSelf) return true;
        return false;
    }

    /// <summary>
    /// Only type 0 selects the first copy; for example, both 1 and -1 select the panelName_1 copy.
    /// </summary>
    public static void OpenPanel(int type, bool successpop = false, System.Action successAction = null)
    {
        if (type == 0)
        {
            if (self == null)
            {
                Transform panelTF = UiMgr.self.GetPanel(PanelGiftRoleAll.panelName);
                if (panelTF)
                {
                    self = panelTF.GetComponent<PanelGiftRoleAll>();
                }
            }
            // If GetPanel finds nothing on the first call, the chosen static is still null when
            // openPanel is called.
            self.openPanel(successpop, successAction);
        }
        else
        {
            if (self_1 == null)
            {
                Transform panelTF = UiMgr.self.GetPanel(PanelGiftRoleAll.panelName_1);
                if (panelTF)
                {
                    self_1 = panelTF.GetComponent<PanelGiftRoleAll>();
                }
            }
            self_1.openPanel(successpop, successAction);
        }

    }

    private void Awake()
    {
        itemID = 111;
        AddEventListener(btnBack, btnBuy, btnBack1);

        payItem = PaymentConfig.GetPayConfigItem(itemID, 1);

        string number = payItem.priceInRMB + "元购买";
        costBuy_YG.text = number;
        string destial = LItemManager.Instance.GetItem(itemID).name + ",仅需" + (int)payItem.priceInRMB + "元全部拥有";
        buyDestial.text = destial;

        for (var i = 0; i < roleGiftShowPos.Length; i++)
        {
            // Needs PanelCarport.self to be set already and showIndex to be inside driverCreate;
            // the clone is made from that entry's transform, and its UiDriver component is read.
            var robot = Instantiate(PanelCarport.self.driverCreate[roleGiftShowPos[i].showIndex].transform).GetComponent<UiDriver>();
            robot.gameObject.SetActive(false);

            // Passing false keeps the clone's local position, rotation and scale, now relative to
            // showPos instead of the world.
            robot.transform.SetParent(roleGiftShowPos[i].showPos, false);

            roleGiftShowPos[i].uiDriver = robot;

            var tempShow = i;
            // robot is declared inside the loop, so each delayed delegate activates its own clone
            // after that entry's delayShow, and entries can appear one after another.
            Tool.SetCoroutine(this, delegate () {
                robot.gameObject.SetActive(true);

                robot.SetGiftShow();

            },roleGiftShowPos[tempShow].delayShow);
        }

    }

    void OnDestroy()
    {
        if (showType == 0)
        { 
            self = null;
        }
        else
        {
            self_1 = null;
        }
    }

    /// <summary>
    /// Runs on every activation, after Awake the first time, so the staggered reveal and the entry
    /// animation replay each time the panel is shown.
    /// </summary>
    private void OnEnable()
    {
        for (var i = 0; i < roleGiftShowPos.Length; i++)
        {
            var robot = roleGiftShowPos[i].uiDriver;
            robot.gameObject.SetActive(false);

            var tempShow = i;
            Tool.SetCoroutine(this, delegate () {
                robot.gameObject.SetActive(true);

                robot.SetGiftShow();
            }, roleGiftShowPos[tempShow].delayShow);
        }

        if (doUiAniMgr)
        {
            doUiAniMgr.SetInit(false);
            doUiAniMgr.SetDoAni();
        }
        // This pause depends only on GamePanel being active, apart from the successpop pause in
        // openPanel; OnDisable undoes it under the same check.
        if (GamePanel.self != null && GamePanel.self.gameObject.activeSelf)
        {
            TimeScale.SetPause(true);
        }
    }

    private void OnDisable()
    {
        if (GamePanel.self != null && GamePanel.self.gameObject.activeSelf)
        {
            TimeScale.SetPause(false);
        }
    }

    public void openPanel(bool successpop, System.Action successAction = null)
    {
        // Time is paused before activation, so OnEnable's own pause check runs with time already
        // paused.
        if (successpop)
            TimeScale.SetPause(true);
        gameObject.SetActive(true);
        beSuccessPop = successpop;
        this.successAction = successAction;
    }
    public void exitPanel()
    {
        gameObject.SetActive(false);
        if (beSuccessPop)
        {
            TimeScale.SetPause(false);
            PanelGameSuccess.OpenPanel();
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        // btnBack is a GameObject, so btnBack.gameObject is btnBack itself.
        if (go == btnBack.gameObject || go == btnBack1)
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

    // In the result delegate, only PayResultCode.OK grants, closes and runs the callback.
    Payment.GetInstance.CallBuyItemCharge(itemID, delegate (PayResult payResult, int num, int payType) {
            if (payResult.code == PayResultCode.OK)
            {
                BuyBack();
                Data.self.beChangeRole1 = true;
                exitPanel();
                if (successAction != null)
                {
                    successAction();
                }
            }
        }, itemID, 1);
    }

    /// <summary>
    /// Guarded by beBuyGiftCJ. It buys the sheep role for each index below
    /// Data.self._savePlayers.Length that is not owned yet, adds 60000 of item 2 and 100 of item 1,
    /// marks item 111 bought and saves the flag as 1. A second call grants nothing.
    /// </summary>
    public static void BuyBack()
    {
        if (beBuyGiftCJ)
        {
            return;
        }
        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            if (!GameDataSave.BeHas(RoleType.T_Sheep, i))
            {
                GameDataSave.BuyRole(RoleType.T_Sheep, i);
            }
        }
        LItemManager.Instance.AddItem(2, 60000);
        LItemManager.Instance.AddItem(1, 100);

        GameDataSave.BuyItem(111);

        beBuyGiftCJ = true;
        LPlayerUtils.Save("beBuyGiftCJ", beBuyGiftCJ ? 1 : 0);
    }

    /// <summary>
    /// Returns true if the flag is set or if every sheep role is owned; in the second case it sets
    /// and saves the flag and marks item 111 bought without adding items.
    /// </summary>
    public static bool CheckBuy()
    {
        if (beBuyGiftCJ)
        {
            return true;
        }

        bool beHasAll = true;
        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            if (!GameDataSave.BeHas(RoleType.T_Sheep, i))
            {
                beHasAll = false;
                break;
            }
        }
        if (beHasAll)
        {
            GameDataSave.BuyItem(111);

            beBuyGiftCJ = true;
            LPlayerUtils.Save("beBuyGiftCJ", beBuyGiftCJ ? 1 : 0);
        }

        return beHasAll;
    }

    /// <summary>
    /// One showcased driver slot, set in the Inspector: where the clone sits, which driverCreate
    /// entry is cloned, and how many seconds pass before it appears.
    /// </summary>
    [Serializable]
    public class RoleGiftShow
    {
        public Transform showPos;

        public int showIndex;

        public float delayShow;

        /// <summary>
        /// Filled at runtime by Awake and left out of serialization, so it is null until Awake
        /// runs.
        /// </summary>
        [NonSerialized]
        public UiDriver uiDriver;
    }
}
