/*
 * Shows the help text supplied by Payment and, while enabled, keeps exitPanel as the latest entry
 * in UiMgr's back-action list; exiting plays the back sound and returns to the options view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameHelp : MonoBehaviour
{
    public Transform optionTF;
    public Text helpTF;
    void OnEnable()
    {
        UiMgr.self.PanelAction.Add(() =>
        {
            exitPanel();
        });
        helpTF.text = Payment.GetInstance.GetHelp();
    }

    void OnDisable()
    {
        // Removes the newest back action on disable, matching the push in OnEnable; an empty list
        // is left untouched.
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
