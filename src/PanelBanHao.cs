using UnityEngine;

// The publication-licence notice shown at start. OpenPanel says whether it opened; when it did not,
// the caller goes on to the seven-day log-in, and closing the notice goes on to it.
public class PanelBanHao : MonoBehaviour
{
    public static PanelBanHao self;
    public static string panelName = "PanelBanHao";

    public static bool OpenPanel()
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(panelName);
            if (panelTF) { self = panelTF.GetComponent<PanelBanHao>(); }
        }
        if (self == null)
        {
            return false;
        }
        self.gameObject.SetActive(true);
        return true;
    }

    void Awake()
    {
        self = this;
    }

    public void BtnBack()
    {
        gameObject.SetActive(false);
        PanelSevenLogin.showSevenLogin();
    }
}
