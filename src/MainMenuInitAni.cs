using UnityEngine;

// The main menu's intro animation: once it has played through, initAniOver turns true and the menu takes clicks.
public class MainMenuInitAni : MonoBehaviour
{
    public Animator initAni;

    [System.NonSerialized]
    public bool initAniOver;

    void Update()
    {
        if (!initAniOver && initAni.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            initAniOver = true;
            PanelMainMenu.self.canClick = true;
        }
    }
}
