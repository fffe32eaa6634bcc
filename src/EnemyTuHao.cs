using DG.Tweening;
using UnityEngine;
/// <summary>
/// Enemy that rises up while sliding horizontally toward the player.
/// </summary>
public class EnemyTuHao : Enemy {

    public override void SetComeState()
    {
        myAnimator.Play("Up", -1, 0f);
        curStateType = StateEnum.Up;
        // Moves to the player's x position at spawn time over 0.5 seconds; later player movement
        // is not followed.
        transform.DOMoveX(Data.self.CurPlayer.transform.position.x, 0.5f);
    }
}
