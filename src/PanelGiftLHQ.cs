/*
 * Shows a gift panel with a back button and two buy buttons, and each time it opens it shows or
 * hides img01_YG depending on the build channel. OpenPanel finds and caches the instance,
 * openPanel stores the callback, and both buy buttons go to BtnBuy.
 */
using LSDK;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GMGSDK;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class PanelGiftLHQ : PanelBase
{
    public const string panelName = "PanelGiftLHQ_0.01";

    /// <summary>
    /// Set by the first OpenPanel call and cleared in OnDestroy.
    /// </summary>
    public static PanelGiftLHQ self = null;

    public Button btnBack;

    public Button btnBuy_YG;
    public Button btnBuy_KS;

    public Transform img01_YG;

    System.Action successAction = null;

    /// <summary>
    /// Static flag checked by BuyBack, which returns at once when it is true.
    /// </summary>
    public static bool beBuyGiftLHQ = false;

    public static void OpenPanel(System.Action successAction = null)
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(PanelGiftLHQ.panelName);
            if (panelTF)
            {
                self = panelTF.GetComponent<PanelGiftLHQ>();
            }
        }
        // If GetPanel finds nothing on the first call, self is still null when this line runs.
        self.openPanel(successAction);
    }

    private void Awake()
    {
        AddEventListener(btnBack.gameObject, btnBuy_KS.gameObject, btnBuy_YG.gameObject);
    }


    void OnDestroy()
    {
        self = null;
    }

    public void openPanel(System.Action successAction = null)
    {
        gameObject.SetActive(true);
        this.successAction = successAction;
        // img01_YG is hidden only on the UUC channel and shown on every other channel; this is
        // checked again on each open.
        if (InitSet.self.buildChannel == BuildChannnel.UUC)
        {
            img01_YG.gameObject.SetActive(false);
        }
        else
        {
            img01_YG.gameObject.SetActive(true);
        }
    }
    public void exitPanel()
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
        else if (go == btnBuy_YG.gameObject || go == btnBuy_KS.gameObject)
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

    }

    public static void BuyBack(bool buy)
    {
        if (beBuyGiftLHQ)
        {
            return;
        }
    }

}
