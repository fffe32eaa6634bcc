/*
 * Explode-state behaviour for the exploding mouse. Entering makes the enemy invincible, plays its
 * dying clip and shows deadPreEffect. Once the clip has run to the end in the Explode state, it
 * calls BomSelf.
 */
using UnityEngine;

//爆炸鼠
//爆炸动作监听

public class ExplodeExplodeMouse : StateMachineBehaviour
{
    private Monster2 target;

    private void GetEnemyState(Animator animator)
    {
        target = animator.transform.parent.GetComponent<Monster2>();
    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            GetEnemyState(animator);
        }

        // Invincibility is set here and is not cleared by this behaviour.
        target.BeInvincible = true;
        SoundEffectMgr.self.SetPlayEffectAC(target.dyingaudio);
        if (target.deadPreEffect)
        {
            target.deadPreEffect.SetActive(true);
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Explode)
        {
            return;
        }

        // There is no one-shot flag here, so BomSelf is called on every update from the clip's end
        // until curStateType leaves Explode.
        if(stateInfo.normalizedTime >= 1)
        {
            target.BomSelf();
        }
    }
}
