/*
 * Drives a two-stage red packet gift. While Data.self.beGiftYSQPayment is false, the panel shows
 * freeGetData and a get button; claiming grants those items, sets the flag and replays the intro,
 * which then shows paymentData with back and buy buttons. Paying for item 118 clears the flag, and
 * BuyBack adds a fixed set of items. Each open restarts the packet animation, fills the icons and
 * counts, and scales the items in one after another, with clicks ignored through canClick until
 * the buttons appear. Update switches the animator to a second state once the opening clip has
 * finished.
 */
using System.Collections;
using System.Collections.Generic;
using LSDK;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GMGSDK;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class PanelGiftYSQ : PanelBase
{
    public const string panelName = "PanelGifYSQ_20";

    public static PanelGiftYSQ self = null;

    /// <summary>
    /// Granted by the free claim in BtnBuy and shown while beGiftYSQPayment is false.
    /// </summary>
    public GameItemData[] freeGetData;

    /// <summary>
    /// Only shown during the paid stage; what the purchase actually grants is the fixed list in
    /// BuyBack.
    /// </summary>
    public GameItemData[] paymentData;

    public Animator RedLibAni;

    public Button btnBack;
    public Button btnBuy;
    public Button btnGet;

    public Transform itemsParentTF;
    public RectTransform[] itemsTF;
    public Image[] itemImgs;
    public Text[] itemNums;

    public Transform[] itemPartical;

    LPayItem payItem = null;

    System.Action successAction = null;

    public static void OpenPanel(System.Action successAction = null)
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(PanelGiftYSQ.panelName);
            if (panelTF)
            {
                self = panelTF.GetComponent<PanelGiftYSQ>();
            }
        }
        // If GetPanel finds nothing on the first call, self is still null when this line runs.
        self.openPanel(successAction);
    }

    private void Awake()
    {
        AddEventListener(btnBack.gameObject, btnGet.gameObject, btnBuy.gameObject);

        payItem = PaymentConfig.GetPayConfigItem(118, 1);
    }

    void OnDestroy()
    {
        self = null;
    }

    void Update()
    {
        // Once the readpacket state on layer 0 reaches the end of its clip (normalizedTime of 1 or
        // more), hongbao1 plays from its start, so the opening clip plays once for each
        // InitPanelAni.
        var rm = RedLibAni.GetCurrentAnimatorStateInfo(0);
        if (rm.IsName("readpacket") && rm.normalizedTime >= 1.0f)
        {
            RedLibAni.Play("hongbao1", -1, 0);
        }
    }

    public void openPanel(System.Action successAction = null)
    {
        gameObject.SetActive(true);
        this.successAction = successAction;

        // Switches a pending paid stage back to free, at most twice. This happens when the paid
        // stage is active, fewer than 2 free claims are counted, and the stored chapter differs
        // from the current passed chapter plus 2. For example, with count 1, passed chapter 5 and
        // stored 6, the stored value becomes 7, the count becomes 2 and the free items show.
        // Because a claim stores passed chapter plus 2, the reset waits until the passed chapter
        // changes.
        if (Data.self.beGiftYSQPayment
            && Data.self.saveGetGiftYSQFree < 2
            && Data.self.saveGiftYSQPassChapter != GameDataSave.GetPassChapterI() + 2)
        {
            Data.self.saveGiftYSQPassChapter = GameDataSave.GetPassChapterI() + 2;
            Data.self.saveGetGiftYSQFree += 1;

            Data.self.beGiftYSQPayment = false;

            Data.self.SetSaveData();
        }

        InitPanelAni();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    void InitPanelAni()
    {
        // Everything is hidden and clicks are blocked until ShowInitAni turns the right buttons
        // back on.
        canClick = false;
        itemsParentTF.gameObject.SetActive(false);
        btnBack.gameObject.SetActive(false);
        btnBuy.gameObject.SetActive(false);
        btnGet.gameObject.SetActive(false);

        // Restarts readpacket at time 0 so that the end check in Update starts over.
        RedLibAni.Play("readpacket", 0, 0);

        ShowDetials();

        StartCoroutine(ShowInitAni());
    }

    public void ShowDetials()
    {
        // Slots past show.Length keep their old sprite and count; ShowInitAni hides those slots.
        GameItemData[] show = !Data.self.beGiftYSQPayment? freeGetData : paymentData;
        for (int i = 0; i < itemImgs.Length; i++)
        {
            if (i < show.Length)
            {
                itemImgs[i].sprite = Constant.getItemImg((int)show[i].itemEnum);
                itemNums[i].text = "x"+ show[i].itemNum;
            }
        }
    }

    IEnumerator ShowInitAni()
    {
        yield return new WaitForSeconds(0.1f);

        itemsParentTF.gameObject.SetActive(true);

        // Reads the flag again after the delay, so it matches the stage ShowDetials used as long
        // as nothing changed it in between.
        GameItemData[] getItems = !Data.self.beGiftYSQPayment ? freeGetData : paymentData;

        float delaytime = 0;
        // Each shown item starts at scale 0.01, and its pop is delayed 0.2 s more than the one
        // before. For example, 3 items pop at 0, 0.2 and 0.4 s, and delaytime ends at 0.6, so the
        // buttons appear 0.6 s after that.
        for (int i = 0; i < itemsTF.Length; i++)
        {
            if (i < getItems.Length)
            {
                itemsTF[i].gameObject.SetActive(true);
                itemPartical[i].gameObject.SetActive(false);
                itemsTF[i].localScale = new Vector3(0.01f,0.01f,0.01f);

                StartCoroutine(ShowItemAni(delaytime,i));
                delaytime += 0.2f;
            }
            else
            {
                itemsTF[i].gameObject.SetActive(false);
            }
        }
        yield return new WaitForSeconds(delaytime);
        // The paid stage shows back and buy; the free stage shows only get, so the free items can
        // only be left by claiming them.
        if (Data.self.beGiftYSQPayment)
        {
            btnBack.gameObject.SetActive(true);
            btnBuy.gameObject.SetActive(true);
            btnGet.gameObject.SetActive(false);
        }
        else
        {
            btnBack.gameObject.SetActive(false);
            btnBuy.gameObject.SetActive(false);
            btnGet.gameObject.SetActive(true);
        }

        canClick = true;
    }

    IEnumerator ShowItemAni(float delaytime,int index)
    {
        yield return new WaitForSeconds(delaytime);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Luckey_Get);

        itemPartical[index].gameObject.SetActive(true);

        // The pop is three chained tweens: 0.2 s up to 1.2, 0.1 s down to 0.9, then 0.05 s to 1.
        itemsTF[index].DOScale(1.2f, 0.2f).OnComplete(delegate() {
            itemsTF[index].DOScale(0.9f, 0.1f).OnComplete(delegate() {
                itemsTF[index].DOScale(1, 0.05f);
            });
        });
    }

    protected override void OnButtonClick(GameObject go)
    {
        // Ignores every click while the intro is still running.
        if (!canClick)
        {
            return;
        }

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuy.gameObject || btnGet.gameObject)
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
        // In the paid stage, only PayResultCode.OK clears the flag, grants, closes and runs the
        // callback.
        if (Data.self.beGiftYSQPayment)
        {
            Payment.GetInstance.CallBuyItemCharge(118, delegate (PayResult payResult, int num, int payType) {
                if (payResult.code == PayResultCode.OK)
                {
                    Data.self.beGiftYSQPayment = false;

                    BuyBack();

                    exitPanel();
                    if (successAction != null)
                    {
                        successAction();
                    }
                }
            }, 118, 1);
        }
        else
        {            
            // Free claim: setting the flag first makes the InitPanelAni call below show
            // paymentData with back and buy.
            Data.self.beGiftYSQPayment = true;
            // Stored so that the reset check in openPanel stays off until the passed chapter
            // changes.
            Data.self.saveGiftYSQPassChapter = GameDataSave.GetPassChapterI() + 2;

            for (int i = 0; i < freeGetData.Length; i++)
            {
                LItemManager.Instance.AddItem((int)freeGetData[i].itemEnum, freeGetData[i].itemNum);
            }

            Data.self.SetSaveData();

            InitPanelAni();
        }        
    }

    /// <summary>
    /// Adds a fixed set: 80000 of item 2, 300 of item 1, and 50 each of items 42 and 43, then
    /// refreshes the UI and marks item 118 bought. There is no flag guard, so each call grants
    /// again.
    /// </summary>
    public static void BuyBack()
    {
        LItemManager.Instance.AddItem(2, 80000);
        LItemManager.Instance.AddItem(1, 300);

        LItemManager.Instance.AddItem(42, 50);
        LItemManager.Instance.AddItem(43, 50);

        Data.self.ShowUpdateUI();

        GameDataSave.BuyItem(118);
    }
}
