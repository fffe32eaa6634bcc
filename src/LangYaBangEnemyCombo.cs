/*
 * Combo behaviour for LangYaBangEnemy. On the first update in Combo it plays combAC. It shows
 * combEffect once normalizedTime reaches showComboEffectTime and moves to Provocation when the
 * clip ends. Leaving the state hides the effect again.
 */
using UnityEngine;

public class LangYaBangEnemyCombo : StateMachineBehaviour
{
    private LangYaBangEnemy target;
    private bool isPlayCombAC;
    /// <summary>
    /// Both flags are reset on entry, so the sound and the effect each fire once per combo.
    /// </summary>
    private bool isShowCombEffect;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<LangYaBangEnemy>();
        }
        isPlayCombAC = false;
        isShowCombEffect = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Combo)
        {
            return;
        }
        if (target.combEffect && !target.combEffect.activeSelf)
        {
            if (!isShowCombEffect)
            {
                // showComboEffectTime is a fraction of the clip, limited to 0..1 in the inspector;
                // for example, 0.4 shows the effect 40 percent into the first play.
                if (stateInfo.normalizedTime >= target.showComboEffectTime)
                {
                    isShowCombEffect = true;
                    target.combEffect.SetActive(true);
                }
            }
        }

        if (!isPlayCombAC)
        {
            isPlayCombAC = true;
            // Played on the first Combo frame rather than in OnStateEnter, so it waits until
            // curStateType is Combo.
            SoundEffectMgr.self.SetPlayEffectAC(target.combAC);
        }

        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.Provocation);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Hiding here pairs with SubOnEnable, so the effect stays off outside the combo.
        if (target.combEffect && target.combEffect.activeSelf)
        {
            target.combEffect.SetActive(false);
        }
    }
}
