using UnityEngine;
using UnityEngine.UI;

// The CD-key panel of the main menu (PanelMainMenu.BtnCDKey shows it): the key typed into keyInput is redeemed on the server.
public class CDKeyPanel : MonoBehaviour
{
    public InputField keyInput;

    public void BtnOK()
    {
        AldeniaManager.GetInstance.giveUserReward(keyInput.text);
        BtnBack();
    }

    public void BtnBack()
    {
        gameObject.SetActive(false);
    }
}
