using UnityEngine;

// The main menu's intro animation: initAniOver turns true once it has played through.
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
        }
    }
}
