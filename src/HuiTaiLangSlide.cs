/*
 * Times the "Dead0" state of bossHTL. At 30% of the clip it shows the upper UI canvas and the
 * bossHTL slide animation and plays slideDestroyAC. At the end of the clip it calls SetSlideDown
 * once. The BossHTL component is found starting from the animator's parent.
 */
using UnityEngine;

public class HuiTaiLangSlide : StateMachineBehaviour
{
    private BossHTL target;
    bool beSlide=false;
    bool beSlideAni = false;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponentInParent<BossHTL>();
        }
        // Only beSlide is cleared on entry; beSlideAni keeps its value between entries.
        beSlide = false;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (!stateInfo.IsName("Dead0"))
        {
            return;
        }

        // The UI and sound cue comes before the end of the clip, so the slide animation is already
        // showing when SetSlideDown runs.
        if (stateInfo.normalizedTime >= .3f && !beSlideAni)
        {
            beSlideAni = true;
            UiMgr.self.uiCanvas_UP.SetShow(true);
            UiMgr.self.bossHTLSlideAni.gameObject.SetActive(true);

            SoundEffectMgr.self.SetPlayEffectAC(target.slideDestroyAC);
        }

        if (stateInfo.normalizedTime >= 1 && !beSlide)
        {
            beSlide = true;
            target.SetSlideDown();
        }

    }
}
