/*
 * A fox enemy that its ice-cream projectile tells to laugh. SetLaugh ignores the request while the
 * fox is invincible or in Up, FlyAway, Down, Adsorption, BubbleControl or BubbleDown.
 */
using UnityEngine;
using LitJson;
public class Monster5 : Enemy
{
    public GameObject iceCream;
   

    public void SetLaugh()
    { 
        if (curStateType == StateEnum.Up || curStateType == StateEnum.FlyAway || curStateType == StateEnum.Down || curStateType == StateEnum.Adsorption || curStateType == StateEnum.BubbleControl || curStateType == StateEnum.BubbleDown
            || BeInvincible)
        {
            return;
        }
        SetState(StateEnum.Laugh);
    }

}
