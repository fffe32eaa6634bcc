/*
 * Entry animation behaviour for Boss0_0. It starts GuangTouQiangAnimator's Start clip and plays
 * the entry sound. Once the Enter clip has played through while the boss is in the Enter state, it
 * switches the boss to Walk.
 */
using UnityEngine;
public class EnterBoss0_0 : StateMachineBehaviour {
    Boss0_0 target;
    public AudioClip QianggeCome;//出生时机甲走光头强的音效
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
            target = animator.transform.parent.GetComponent<Boss0_0>();
        target.GuangTouQiangAnimator.Play("Start");
        //播放音效
        SoundEffectMgr.self.SetPlayEffectAC(QianggeCome);
    } 

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Enter)
            return;
        // normalizedTime reaches 1 at the end of the clip's first full play.
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Walk);
        }
    }
}
