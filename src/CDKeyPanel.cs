using UnityEngine;

// The CD-key panel of the main menu (PanelMainMenu.BtnCDKey shows it).
public class CDKeyPanel : MonoBehaviour
{
}
