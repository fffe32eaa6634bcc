/*
 * Flags the game as boarding during a spring launch. On landing it shows the rabbits again and
 * gives the player back its shadow and gravity.
 */
using UnityEngine;

public class DownBoardScene : MonoBehaviour, IBoard
{
    private Spring spring;
    private void Awake()
    {
        spring = GetComponentInChildren<Spring>();
    }

    public void BeforeBoard()
    {
        Data.self.isOnBoard = true;
    }

    public void AfterBoard()
    {
        Data.self.isOnBoard = false;
        RabbitMgr.Instance.RabbitShow();
        Data.self.CurPlayer.SetState(Player.StateEnum.BoardEnd);
        Data.self.CurPlayer.shadowTF.gameObject.SetActive(true);
        Data.self.CurPlayer.thisRigidbody.useGravity = true;
    }
}
