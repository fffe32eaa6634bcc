/*
 * Shows the price and description of one VIP pay item and plays a role preview animation for it.
 * Awake resolves the pay item from the inspector enum, so ShowDetials must run after Awake.
 * ShowDetials then fills whichever text fields are assigned and picks the preview animation by VIP
 * tier and the gift flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BuyVipPanel : MonoBehaviour {

    public ItemEnum vipItemEnum;
    public RoleUiShowSingle roleUiShow;
    public Text uiPriceTX;
    public Text detialsTX;
    public bool beShowGiftCome;

    private LPayItem payItemVip;
    private int vipItemID;

    void Awake() {
        vipItemID = (int)vipItemEnum;
        payItemVip = PaymentConfig.GetPayConfigItem(vipItemID, 1, DealPayReason.Standard);
        if (roleUiShow) {
            roleUiShow.SetInit();
        }
    }

    public void ShowDetials() {
        if (uiPriceTX) {
            uiPriceTX.text = payItemVip.priceInRMB + "元购买";
        }
        if (detialsTX) {
            detialsTX.text = LItemManager.Instance.GetItem(vipItemID).name + "仅需" + payItemVip.priceInRMB + "元";
        }
        if (roleUiShow) {
            // VIP2 gets the standby animation with the flag true. Other tiers show the gift
            // preview when beShowGiftCome is set, and otherwise the completion animation with the
            // flag false.
            if (vipItemEnum == ItemEnum.VIP2) {
                roleUiShow.SetShow((int)RoleAniName.W_StandBy, true);
            }
            else {
                if (beShowGiftCome) {
                    roleUiShow.SetGiftShow(false);
                }
                else {
                    roleUiShow.SetShow((int)RoleAniName.W_Complete, false);
                }
            }
        }
    }

    IEnumerator DelayShowGiftPos() {
        yield return StartCoroutine(Data.self.GameDelayTime(2.6f));
        roleUiShow.SetShow((int)RoleAniName.W_Complete,false);
    }
}
