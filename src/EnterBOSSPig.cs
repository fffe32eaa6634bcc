/*
 * Plays the pig boss's entrance. When normalized time reaches playHouACTime, it plays the boss's
 * houAC sound and shows houEffect once; when the clip ends, it switches the boss to Walk and sets
 * the player's face for 3 seconds.
 */
using UnityEngine;

public class EnterBOSSPig : StateMachineBehaviour
{

    private BOSSPig target;

    private bool isPlayHou;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BOSSPig>();
        }                
        // The flag is reset on each entry, so the sound and effect play once per entrance.
        isPlayHou = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if(target.curStateType != Enemy.StateEnum.Enter)
        {
            return;
        }

        if (stateInfo.normalizedTime>= target.playHouACTime && !isPlayHou)
        {
            isPlayHou = true;
            SoundEffectMgr.self.SetPlayEffectAC(target.houAC);
            target.houEffect.SetActive(true);
        }

        // The Walk switch presumably moves the boss out of Enter, and the curStateType check above
        // stops this from running again.
        if (stateInfo.normalizedTime >= 1f)
        {
            target.SetState(Enemy.StateEnum.Walk);
            UiMgr.self.SetPlayerFace(RoleFaceAni.FaceEnum.振奋, 3f);
           
        }


    }
}
