/*
 * Hides its GameObject either delayHideTm after each enable, through a delayed callback from
 * Tool.SetCoroutine, or, with beDelayOnAniTM set, once myAnimator's layer-0 state reaches
 * normalized time 1.
 */
using UnityEngine;

public class DealyHide : MonoBehaviour {

    public float delayHideTm;

    public bool beDelayOnAniTM;
    [KV.VisibilityWithBool("beDelayOnAniTM", true)]
    public Animator myAnimator;

    void OnEnable()
    {
        if (!beDelayOnAniTM)
        {
            Tool.SetCoroutine(this, () =>
            {
                this.gameObject.SetActive(false);
            }, delayHideTm);
        }
    }

    void Update()
    {
        // Without an assigned animator, the animation mode never hides the object.
        if (beDelayOnAniTM && myAnimator)
        {
            AnimatorStateInfo curAni = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (curAni.normalizedTime >= 1)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
