/*
 * Plays a one-shot win animation and reports its end. showWinAni activates the object and stores a
 * callback. Each frame, Update checks animator layer 0, and once the state has played through, it
 * runs the callback and then hides the object.
 */
using UnityEngine;
using System;

public class GameWinAni : MonoBehaviour
{
    public Animator win_animator;

    AnimatorStateInfo win_animatorstateinfo;

    private Action backAction;

    // Update is called once per frame
    void Update()
    {
        checkWinAni();
    }

    public void showWinAni(Action back)
    {
        gameObject.SetActive(true);
        backAction = back;
    }

    void checkWinAni()
    {
        win_animatorstateinfo = win_animator.GetCurrentAnimatorStateInfo(0);
        if (win_animatorstateinfo.normalizedTime >= 1.0f)
        {
            if (backAction != null)
            {
                backAction();
            }

            this.gameObject.SetActive(false);
        }
    }
}
