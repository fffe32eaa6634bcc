/*
 * Shows a purchase prompt for one role or car and carries out the purchase. OpenPanel finds or
 * loads the panel through UiMgr.GetPanel. openPanel stores the role and calls showDetials, which
 * reads the unlock cost and chooses between paying with debris items and the role's normal cost.
 * BtnBuy then acts on that choice. The debris path closes the panel directly, and the other paths
 * pass consumeUnLockBack as the callback that closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBuyRoleTips : PanelBase
{
    public const string panelName = "PanelBuyRoleTips";
    public static PanelBuyRoleTips self;

    public Image roleHeadImg;
    public Text roleName;
    public Text buyWord;
    public ShowCostBtn btnBuy;
    public Button btnBack;
    public Button btnBuyTF;

    RoleCost roleCost = null;
    RoleType roleType;
    int roleI;
    bool beBuyUseDebris = false;

    static System.Action callback;
    /// <summary>
    /// self is looked up only while it is null and is reused afterwards. OnDestroy clears it, so a
    /// rebuilt panel is found again.
    /// </summary>
    public static void OpenPanel(RoleType roleType, int roleI)
    {
        if(self == null)
        {
            Transform _tran = UiMgr.self.GetPanel(panelName);
            if (_tran)
            {
                self = _tran.GetComponent<PanelBuyRoleTips>();
            }
        }
        self.openPanel(roleType, roleI);
    }

    void Awake()
    {
        AddEventListener(btnBack.gameObject, btnBuyTF.gameObject);
    }
    void OnDestroy()
    {
        self = null;
    }

    public void openPanel(RoleType type, int roleI)
    {
        // Reset before showDetials decides again, so a debris choice from a previous opening does
        // not carry over.
        beBuyUseDebris = false;

        roleType = type;
        this.roleI = roleI;
        gameObject.SetActive(true);
        showDetials();
    }
    void exitPanel()
    {
        gameObject.SetActive(false);
    }



    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuyTF.gameObject)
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
        // Spends the debris, records the role as bought through GameDataSave, then closes the
        // panel without waiting on any callback.
        if (beBuyUseDebris)
        {
            LogData logDataD = LogData.Get(LPayReason.courseLevel, ItemID.GetRoleItemID(roleType, roleI), 1);
            LItemManager.Instance.UseItem((int)roleCost.debrisType, (int)roleCost.costDedirsNum, logDataD);

            GameDataSave.BuyRole(roleType, roleI);
            consumeUnLockBack();
        }
        else
        {
            ItemEnum isRMB = roleCost.buyRoleCost.costItemEnum;

            // For users passing CheckSpecialUser, RMB costs go through the push purchase panels,
            // one for sheep and one for cars. Other role types take no action in this branch.
            if (isRMB == ItemEnum.RMB && Data.self.CheckSpecialUser())
            {
                if(roleType == RoleType.T_Sheep)
                {
                    PanelPushBuyRole.OpenPanel(roleI, false, () => { consumeUnLockBack(); });
                }
                else if(roleType == RoleType.T_Car)
                {
                    PanelPushBuyCar.OpenPanel(roleI, false, () => { consumeUnLockBack(); });
                }
            }
            else
            {
                // The second callback does nothing, so in that case the panel stays open.
                Data.self.unLockGameRoleBuy(roleType, roleI, () => { consumeUnLockBack(); }, ()=>{ return; });
            }
        }
    }

    public void consumeUnLockBack()
    {
        exitPanel();
    }

    void showDetials()
    {
        Sprite roleHead;
        string roleN;
        RoleCost roleCost1 = null;

        ItemEnum isRMB = ItemEnum.RMB;
        int roleM = 0;

        if (roleType == RoleType.T_Sheep)
        {
            // roleI indexes the head sprite arrays directly. T_Sheep uses roleHeadImg and every
            // other type uses carHeadImg.
            roleHead = Constant.self.roleHeadImg[roleI];
        }
        else
        {
            roleHead = Constant.self.carHeadImg[roleI];
        }

        roleN = LItemManager.Instance.GetItem(ItemID.GetRoleItemID(roleType, roleI)).name;
        roleCost1 = RoleDataConfig.self.GetUnLockCost(roleType, roleI);

        isRMB = roleCost1.buyRoleCost.costItemEnum;
        roleM = roleCost1.buyRoleCost.costNum;

        // Kept in a field so that BtnBuy acts on the same cost data the prompt showed.
        roleCost = roleCost1;
        roleHeadImg.sprite = roleHead;
        roleName.text = roleN;

        // Debris is chosen only when the role allows it and the owned debris count covers
        // costDedirsNum. Otherwise the normal cost is shown.
        if (roleCost.beUseDebris && LItemManager.Instance.GetItem((int)roleCost.debrisType).Count >= roleCost.costDedirsNum)
        {
            beBuyUseDebris = true;
        }

        if (beBuyUseDebris)
        {
            buyWord.text = "是否花费" + LItemManager.Instance.GetItem((int)roleCost.debrisType).name;
            btnBuy.SetShowCost(roleCost.debrisType, (int)roleCost.costDedirsNum);
        }
        else
        {
            if (isRMB == ItemEnum.RMB)
            {
                // RMB prices come from the payment config for the role's item ID, not from
                // costNum.
                LPayItem _data = PaymentConfig.GetPayConfigItem(ItemID.GetRoleItemID(roleType, roleI), 1, DealPayReason.common, true);

                btnBuy.SetShowCost(isRMB, (int)_data.priceInRMB);
                buyWord.text = "是否花费" + _data.priceInRMB.ToString() + "元";
            }
            else
            {
                btnBuy.SetShowCost(isRMB, roleM);
                buyWord.text = "是否花费" + roleM.ToString() + LItemManager.Instance.GetItem((int)isRMB).name;
            }
        }
        // Every branch above sets the start of the prompt, and this suffix completes it.
        buyWord.text += "购买？";
    }
}
