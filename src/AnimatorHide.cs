/*
 * Deactivates its GameObject once myAnimator's layer-0 state has played through once (normalized
 * time 1).
 */
using UnityEngine;

public class AnimatorHide : MonoBehaviour
{
    public Animator myAnimator;

	void Update ()
    {
        AnimatorStateInfo tempAniInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (tempAniInfo.normalizedTime >= 1)
        {
            this.gameObject.SetActive(false);
        }
	}
}
