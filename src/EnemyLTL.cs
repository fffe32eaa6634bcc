using UnityEngine;
using DG.Tweening;
/// <summary>
/// Enemy that plays its Enter clip on arrival.
/// </summary>
public class EnemyLTL : Enemy
{
	public override void SetComeState()
    {
        myAnimator.Play("Enter", -1, 0f);
        curStateType = StateEnum.Enter;
    }
}
