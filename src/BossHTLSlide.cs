/*
 * Turns its own object off showTime seconds after each enable, and hides UiMgr's upper canvas
 * whenever it is disabled.
 */
using UnityEngine;

public class BossHTLSlide : MonoBehaviour
{
    public float showTime = 3f;

    void OnEnable()
    {
        Tool.SetCoroutine(this, delegate {
            gameObject.SetActive(false);
        }, showTime);
    }

    void OnDisable()
    {
        UiMgr.self.uiCanvas_UP.SetShow(false);
    }
}
