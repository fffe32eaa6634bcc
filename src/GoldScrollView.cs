/*
 * Lists gold packs and buys them either with real money or by spending another item. Awake wires
 * the buttons, Start fills the amount and cost display for each slot, and a click's button index
 * selects the CostDatas entry in BtnBuy. For item-priced packs, BtnBuy spends the cost and adds
 * buyNums gold. When the player cannot pay, it opens a gift or top-up panel whose callback retries
 * the same spend-then-add step once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GoldScrollView : MonoBehaviour {

    public Button[] btnBuyTF;
    public ShowCompentTF[] showTF;
    public CostDatas[] goldBuyDatas;

    [Serializable]
    public class ShowCompentTF {
        public SpriteNumber buyNumTF;
        public ShowCostBtn showCost;
    }

    void Awake() {
        for (int i = 0; i < btnBuyTF.Length; i++) {
            EventTriggerListener.Get(btnBuyTF[i].gameObject).onClick = OnButtonClick;
        }
    }

    void Start() {
        showGoldBuyDatas();
    }

    public void showGoldBuyDatas() {
        for (int i = 0; i < showTF.Length; i++) {
            // Only slots that have a data entry are filled; extra slots keep their prefab
            // contents.
            if (i < goldBuyDatas.Length) {
                LPayItem _item = PaymentConfig.GetPayConfigItem((int)goldBuyDatas[i].buyItemId, 1, DealPayReason.Standard);
                if (showTF[i].buyNumTF) {
                    showTF[i].buyNumTF.setNumber(goldBuyDatas[i].buyNums);
                }

                if (showTF[i].showCost) {
                    showTF[i].showCost.SetShowCost(goldBuyDatas[i].costItemEnum, goldBuyDatas[i].costNum);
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

    void BtnBuy(int index) {
        LPayItem _item = PaymentConfig.GetPayConfigItem((int)goldBuyDatas[index].buyItemId, 1, DealPayReason.Standard);
        // Packs priced in RMB go to the payment flow, or to a gift panel for special users. Their
        // callbacks here are empty.
        if (goldBuyDatas[index].costItemEnum == ItemEnum.RMB) {
            if (Data.self.CheckSpecialUser()) {
                PanelGiftNoNormal.OpenPanel((int)goldBuyDatas[index].buyItemId, RoleType.T_Sheep, 0, delegate ()
                {
                });
            } else {
                Payment.GetInstance.CallBuyItemCharge((int)goldBuyDatas[index].buyItemId, delegate (PayResult payResult, int num, int payType) {
                }, 2, 1, LPayReason.Standard, true);
            }

        }
        else if(LItemManager.Instance.UseItem((int)goldBuyDatas[index].costItemEnum, goldBuyDatas[index].costNum, LogData.Get(LPayReason.Standard, (int)goldBuyDatas[index].buyItemId, 1, -1))){
            // Gold is added only after UseItem reports that the cost was taken, so a refused spend
            // never grants gold.
            LItemManager.Instance.AddItem((int)ItemEnum.Gold, goldBuyDatas[index].buyNums);
        } else {
            // When the spend fails, special users get a gift panel and everyone else gets a top-up
            // prompt. Either way the spend is retried once in the callback, and the top-up path
            // retries only on a Success result.
            if (Data.self.CheckSpecialUser()) {
                PanelGiftNoNormal.OpenPanel((int)ItemEnum.Gift_No_Normal1, RoleType.T_Sheep, 0, delegate () { 
                    if (LItemManager.Instance.UseItem((int)goldBuyDatas[index].costItemEnum, goldBuyDatas[index].costNum, LogData.Get(LPayReason.Standard, (int)goldBuyDatas[index].buyItemId, 1, -1))) {
                        LItemManager.Instance.AddItem((int)ItemEnum.Gold, goldBuyDatas[index].buyNums);
                    }
                } );
            }
            else {
                //充值提示
                PanelRMBTips.OpenPanel((int)ItemEnum.Gift_No_Normal1, (int)goldBuyDatas[index].buyItemId, delegate (PayResultCode payResule) {
                    if (payResule == PayResultCode.Success) {
                        if (LItemManager.Instance.UseItem((int)goldBuyDatas[index].costItemEnum, goldBuyDatas[index].costNum, LogData.Get(LPayReason.Standard, (int)goldBuyDatas[index].buyItemId, 1, -1))) {
                            LItemManager.Instance.AddItem((int)ItemEnum.Gold, goldBuyDatas[index].buyNums);
                        }
                    }
                });
            }
        }
    }
}
