/*
 * Enemy whose entry plays the Enter clip from the start and sets its state to Enter.
 */
using UnityEngine;
using DG.Tweening;
public class EnemyDashRoar : Enemy
{
    public Transform roraeffect;
    public override void SetComeState()
    {
        myAnimator.Play("Enter", -1, 0f);
        curStateType = StateEnum.Enter;
    }
}
