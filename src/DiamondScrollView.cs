/*
 * Lists diamond packs bought with real money and starts the purchase when a pack's button is
 * pressed. Awake wires each button to OnButtonClick, and Start fills each display slot from the
 * matching CostDatas entry. A click's button index is reused as the CostDatas index in BtnBuy, so
 * btnBuyTF and diamondBuyDatas must line up by position.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DiamondScrollView : MonoBehaviour {

    public Button[] btnBuyTF;
    public ShowCompentTF[] showTF;
    public CostDatas[] diamondBuyDatas;

    [Serializable]
    public class ShowCompentTF {
        public SpriteNumber buyNumTF;
        public Text costNumTX;
    }

    void Awake() {
        for (int i = 0; i < btnBuyTF.Length; i++) {
            EventTriggerListener.Get(btnBuyTF[i].gameObject).onClick = OnButtonClick;
        }
    }

    void Start() {
        showDiamondBuyDatas();
    }

    public void showDiamondBuyDatas() {
        for (int i = 0; i < showTF.Length; i++) {
            // Slots beyond the data array are left as they are; for example, 6 slots and 4 entries
            // fill only slots 0 to 3.
            if (i < diamondBuyDatas.Length) {
                LPayItem _item = PaymentConfig.GetPayConfigItem((int)diamondBuyDatas[i].buyItemId, 1, DealPayReason.Standard);
                if (showTF[i].buyNumTF) {
                    showTF[i].buyNumTF.setNumber(diamondBuyDatas[i].buyNums);
                }
                if (showTF[i].costNumTX) {
                    showTF[i].costNumTX.text = _item.priceInRMB.ToString() + "元";
                }
            }
        }
    }

    void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        for (int i = 0; i < btnBuyTF.Length; i++) {
            if (go == btnBuyTF[i].gameObject) {
                BtnBuy(i);
                return;
            }
        }
    }

    public void BtnBuy(int index) {
        // Users flagged by CheckSpecialUser get a gift panel for the item instead of the payment
        // call. Both callbacks are empty, so nothing here reacts to the result.
        if (Data.self.CheckSpecialUser()) {
            PanelGiftNoNormal.OpenPanel((int)diamondBuyDatas[index].buyItemId, RoleType.T_Sheep, 0, delegate ()
            {
            });
        } else {
            Payment.GetInstance.CallBuyItemCharge((int)diamondBuyDatas[index].buyItemId, delegate (PayResult payResult, int num, int payType) {
            }, 1, 1, LPayReason.Standard, true);
        }
    }
}
