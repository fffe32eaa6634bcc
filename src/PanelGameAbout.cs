/*
 * Shows the about text supplied by Payment, and while visible registers exitPanel as the newest
 * back action in UiMgr; exiting hides this panel and re-shows the options view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameAbout : MonoBehaviour {

    public Transform optionTF;
    public Text aboutText;
    void OnEnable()
    {
        UiMgr.self.PanelAction.Add(() =>
        {
            exitPanel();
        });
        aboutText.text = Payment.GetInstance.GetAbout();
    }

    void OnDisable()
    {
        // Pops the last back action, which is expected to be the one OnEnable pushed; the count
        // check avoids RemoveAt on an empty list.
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    public void openPanel()
    {
        gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        gameObject.SetActive(false);
        optionTF.gameObject.SetActive(true);
    }
}
