/*
 * Plays Appear on each enable, then repeats Special after every showSpecialDelayTM wait from
 * Data.self.GameDelayTime, for as long as the coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIAnimatorControl : MonoBehaviour {
    public Animator myAnimator;
    public float showSpecialDelayTM;

    private void OnEnable()
    {
        myAnimator.Play("Appear", -1, 0);
        StartCoroutine(ShowSpecialDelay());
    }
    IEnumerator ShowSpecialDelay()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(showSpecialDelayTM));
        myAnimator.Play("Special", -1, 0);
        StartCoroutine(ShowSpecialDelay());
    }
}
