/*
 * Shows the gift and VIP bundles in one scroll list, packing unbought items from the front and
 * bought ones from the back. Awake wires the buttons and caches one pay item per entry of
 * buyItemIds. OnEnable and every purchase or gift-panel callback rebuild the list through
 * ShowDetials, which also records in curSdkId which item id each slot holds and whether it is
 * owned. BtnBuy reads that record by the clicked button's index to decide whether to charge, open
 * a gift panel or do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftScrollView : MonoBehaviour {

    public Texture[] itemImgSprs;
    public RawImage[] itemImgs;
    public Button[] btnBuyTF;
    public Text[] costTXs;
    public Transform[] alreadyBuyTF;
    public GameObject[] columns;

    /// <summary>
    /// The order here is the order in which items are placed. itemImgSprs and payItems are indexed
    /// by the same position, so the texture array must follow this order.
    /// </summary>
    int[] buyItemIds = {
        (int)ItemEnum.Gift_Car,
        (int)ItemEnum.Gift_Role,
        (int)ItemEnum.VIP1,
        (int)ItemEnum.VIP2,
        (int)ItemEnum.QIANGGUO,
        (int)ItemEnum.Gift_YongShiQiang,
        (int)ItemEnum.Gift_Limit
    };

    /// <summary>
    /// Holds one entry per display slot: element 0 is the item id, and element 1 is 1 when the slot
    /// shows the item as already bought or 0 when it can be bought.
    /// </summary>
    int[][] curSdkId = new int[9][];

    private LPayItem[] payItems;

    void Awake() {
        for (int i = 0; i < btnBuyTF.Length; i++) {
            EventTriggerListener.Get(btnBuyTF[i].gameObject).onClick = OnButtonClick;
        }

        payItems = new LPayItem[buyItemIds.Length];
        for (int i = 0; i < buyItemIds.Length; i++) {
            payItems[i] = PaymentConfig.GetPayConfigItem((int)buyItemIds[i], 1, DealPayReason.Standard);
        }
    }

    void OnEnable() {
        ShowDetials();
    }

    void ShowDetials() {
        ShowColumns();

        int showBuyIndex = 0;
        // Two cursors fill the slots: buyable items go to showBuyIndex counting up, and bought
        // ones go to endBtnAlreadyIndex counting down. With seven items of which two are bought,
        // the buyable items take slots 0 to 4 and the bought ones take slot 6, then slot 5.
        int endBtnAlreadyIndex = buyItemIds.Length - 1;

        for (int i = 0; i < buyItemIds.Length; i++) {
            int buyItemId = buyItemIds[i];
            bool beShow = false;
            // Each branch reads the owned state from the panel that sells that item.
            // Gift_YongShiQiang is always shown as buyable.
            if (buyItemId == (int)ItemEnum.Gift_Role) {
                if (!PanelGiftRoleAll.CheckBuy()) {
                    beShow = true;
                }
                else {
                    beShow = false;
                }
            }
            else if (buyItemId == (int)ItemEnum.Gift_Car) {
                if (!PanelGiftCarAll.CheckBuy()) {
                    beShow = true;
                }
                else {
                    beShow = false;
                }
            }
            else if (buyItemId == (int)ItemEnum.VIP1) {
                if (!PanelVip.beBuyVip1) {
                    beShow = true;
                }
                else {
                    beShow = false;
                }
            }
            else if (buyItemId == (int)ItemEnum.VIP2) {
                if (!PanelVip.beBuyVip2) {
                    beShow = true;
                }
                else {
                    beShow = false;
                }
            }
            else if (buyItemId == (int)ItemEnum.QIANGGUO) {
                if (!PanelBuyGift_01.beBuyGiftQGLW) {
                    beShow = true;
                }
                else {
                    beShow = false;
                }
            }
            else if (buyItemId == (int)ItemEnum.Gift_YongShiQiang) {
                beShow = true;
            }
            else if (buyItemId == (int)ItemEnum.Gift_Limit) {
                if (!PanelBuyGift_01.beBuyGift001) {
                    beShow = true;
                }
                else {
                    beShow = false;
                }
            }

            if (beShow) {
                int[] list = new int[2];
                itemImgs[showBuyIndex].texture = itemImgSprs[i];
                list[0] = buyItemId;
                list[1] = 0;
                btnBuyTF[showBuyIndex].gameObject.SetActive(true);
                alreadyBuyTF[showBuyIndex].gameObject.SetActive(false);

                curSdkId[showBuyIndex] = list;

                float price = payItems[i].priceInRMB;
                costTXs[showBuyIndex].text = price.ToString() + "元 购买";

                // The limited gift's column stays hidden unless isCanShow001 allows it.
                // ShowColumns turns every column back on at the start of each rebuild.
                if (buyItemId == (int)ItemEnum.Gift_Limit) {
                    columns[showBuyIndex].SetActive(AldeniaManager.GetInstance.isCanShow001);
                }

                showBuyIndex++;
            }
            else {
                int[] list = new int[2];
                itemImgs[endBtnAlreadyIndex].texture = itemImgSprs[i];
                list[0] = buyItemId;
                list[1] = 1;
                btnBuyTF[endBtnAlreadyIndex].gameObject.SetActive(false);
                alreadyBuyTF[endBtnAlreadyIndex].gameObject.SetActive(true);
                curSdkId[showBuyIndex] = list;
                endBtnAlreadyIndex--;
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
        int[] buyIndexId = curSdkId[index];
        // Slots marked as bought ignore clicks.
        if (curSdkId[index][1] == 1) {
            return;
        }

        int itemId = buyIndexId[0];
        // Special users, and the role gift for everyone, go through the item's own panel rather
        // than a direct charge.
        if (Data.self.CheckSpecialUser() || itemId == (int)ItemEnum.Gift_Role) {
            ShowGift(itemId);
        }
        else {
            Payment.GetInstance.CallBuyItemCharge(itemId, delegate (PayResult payResult, int num, int payType) {
                if (payResult.code == PayResultCode.Success) {
                    // On success, GetItemGift grants the gift contents for every item except
                    // Gift_YongShiQiang. The list is then rebuilt from the current owned flags.
                    if (itemId != (int)ItemEnum.Gift_YongShiQiang) {
                        PaymentConfig.GetItemGift(itemId);
                    }
                    ShowDetials();
                }
            }, itemId, 1, LPayReason.Standard, true);
        }
    }

    void ShowColumns() {
        for (int i = 0; i < columns.Length; i++) {
            columns[i].SetActive(true);
        }
    }

    /// <summary>
    /// Opens the panel that sells the item, and each panel's callback rebuilds this list. QIANGGUO
    /// and Gift_Limit share PanelBuyGift_01, opened with index 0 and index 1 respectively.
    /// </summary>
    void ShowGift(int itemId) {
        switch (itemId) {
            case (int)ItemEnum.Gift_Car:
            PanelGiftCarAll.OpenPanel(false, delegate () {
                ShowDetials();
            });
            break;

            case (int)ItemEnum.Gift_Role:
            PanelGiftRoleAll.OpenPanel(0, false, delegate () {
                ShowDetials();
            });
            break;

            case (int)ItemEnum.QIANGGUO:
            PanelBuyGift_01.OpenPanel(0, delegate () {
                ShowDetials();
            });
            break;

            case (int)ItemEnum.VIP1:
            PanelVip.OpenPanel(PanelVip.VIPShowType.黄金VIP, false, delegate () {
                ShowDetials();
            });
            break;

            case (int)ItemEnum.VIP2:
            PanelVip.OpenPanel(PanelVip.VIPShowType.超级至尊VIP, false, delegate () {
                ShowDetials();
            });
            break;

            case (int)ItemEnum.Gift_YongShiQiang:
            PanelGiftYSQ.OpenPanel(delegate () {
                ShowDetials();
            });
            break;

            case (int)ItemEnum.Gift_Limit:
                PanelBuyGift_01.OpenPanel(1, delegate () {
                    ShowDetials();
                });
            break;
        }
    }
}
