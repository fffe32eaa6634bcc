/*
 * Calls a stored callback once the Animator's current state on layer 0 has played through,
 * checking every frame. SetInAni sets the callback. Nothing here clears it, so it runs again on
 * each frame that normalizedTime stays at or above 1.
 */
using UnityEngine;
using System;

public class PanelInAni : MonoBehaviour {

    public Animator inAni;
    AnimatorStateInfo ani_stateinfo;
    private Action aniOverAction;
    void Update()
    {
        UpdateAni();
    }

    public void SetInAni(Action action)
    {
        aniOverAction = action;
    }

    void UpdateAni()
    {
        ani_stateinfo = inAni.GetCurrentAnimatorStateInfo(0);
        if (ani_stateinfo.normalizedTime >= 1&&aniOverAction!=null)
        {
            aniOverAction();
        }
    }
}
