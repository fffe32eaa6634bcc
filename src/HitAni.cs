/*
 * Shows one hit effect at a time. showHitAni picks a sprite by the effect type's enum value and
 * activates the object. Update hides the object again once the layer-0 animation has played
 * through.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitAni : MonoBehaviour
{
    public Transform ani;

    public Animator myAnimator;
    public Image aniImg;
    public Sprite[] aniImgs;

    bool beShowAni = false; //是否显示动画
    AnimatorStateInfo curAnimatorStateInfo;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        checkTaskTip();
    }

    void checkTaskTip()
    {
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (curAnimatorStateInfo.normalizedTime >= 1.0f)
        {
            beShowAni = false;
            gameObject.SetActive(false);
        }
    }

    public void showHitAni(HitAniType type)
    {
        // A request made while an effect is still playing is dropped, not queued; the flag is
        // cleared only when the animation ends.
        if (beShowAni)
        {
            return;
        }
        beShowAni = true;
        int index = (int)type;
        if (aniImg != null)
        {
            aniImg.sprite = aniImgs[index];
        }

        gameObject.SetActive(true);
    }
}
