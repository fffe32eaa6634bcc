/*
 * Times events in the "Attack" state of the stage-two boss's bossHongTL animator. At 40% of the
 * clip it plays attackAudioClip once; at 50% it calls SetHuiTaiLangAlway on bossHTL once; from the
 * end of the clip it calls SetMove(true) on bossHongTL. The boss is found with
 * GetComponentInParent, and both flags are reset on each entry.
 */
using UnityEngine;

public class HongTaiLangAttack : StateMachineBehaviour
{

    private BossRobot_Stage2 target;
    private bool huiTaiLangAway = false;
    private bool attAC = false;

    public AudioClip attackAudioClip;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.GetComponentInParent<BossRobot_Stage2>();
        }
        huiTaiLangAway = false;
        attAC = false;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!stateInfo.IsName("Attack"))
        {
            return;
        }

        if (!huiTaiLangAway && stateInfo.normalizedTime >= .5f)
        {
            huiTaiLangAway = true;
            target.bossHTL.SetHuiTaiLangAlway();
        }

        if (stateInfo.normalizedTime > 0.4 && !attAC)
        {
            attAC = true;
            SoundEffectMgr.self.SetPlayEffectAC(attackAudioClip);
        }

        // This runs on every frame from normalized time 1 onward, not just once.
        if (stateInfo.normalizedTime >= 1)
        {
         
            target.bossHongTL.SetMove(true);
        }
        
    }
}
