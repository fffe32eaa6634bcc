/*
 * Entry behaviour: the Enemy is invincible from state entry and dashes forward at dashSpeed while
 * in Enter, until its attack target is in range; it then roars and loses invincibility. A
 * special-effect sound starts on the first Enter frame and is closed on state exit.
 */
using UnityEngine;

public class LJLEnemyEnter : StateMachineBehaviour
{
    private Enemy target;
    public float dashSpeed;
    private float endDashTm;

    public AudioClip enterAC;
    private bool beEnterAC = false;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        // Invincibility is lifted only by the in-range branch below.
        target.BeInvincible = true;
        beEnterAC = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Enter)
        {
            return;
        }
        // dashSpeed has no initializer and defaults to zero, so it must be set in the inspector
        // for the enemy to move.
        if (target.CheckAttackTargetInRect())
        {
            target.SetState(Enemy.StateEnum.Roar);
            target.BeInvincible = false;
        }
        else
        {
            target.myTF.Translate(Vector3.forward * dashSpeed * Tool.deltaTime);
        }

        if(!beEnterAC)
        {
            beEnterAC = true;
            SoundSpecialEffectMgr.instance.SetPlaySpecialEffectAC(enterAC, true, AudioClipScene.Game);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        SoundSpecialEffectMgr.instance.SetCloseSpecialEffectAC(enterAC);
    }
}
