/*
 * Starts an elevator ride when the player enters after arriving (isComeEnd). It shows the doors
 * and other objects, starts the parent ElevatorMove, ties the player to it, and hands the lift to
 * the object pool's move. When the lift stops, door 1 is hidden and the player is released.
 */
using UnityEngine;

public class ElevatorStart : MonoBehaviour
{
    public GameObject[] doors;
    public GameObject[] others;
    private bool isEnter;

    private ElevatorMove move;
    private void Awake()
    {
        ShowDoors(false);
        SetOthers(false);
        isEnter = false;
        move = GetComponentInParent<ElevatorMove>();
    }
    private void OnTriggerEnter(Collider other)
    {
        if ((other.gameObject.layer != Data.self.playerLayer) || isEnter || !Data.self.CurPlayer.isComeEnd)
            return;
        if (other.gameObject.GetComponent<Player>() != null)
        {
            isEnter = true;
            SetMove();
        }
    }
    public void SetMove()
    {
        SetOthers(true);
        ShowDoors(true);
        move.Active(() =>
        {
            // doors needs at least two entries; index 1 is hidden when the ride ends.
            doors[1].SetActive(false);
            Data.self.CurPlayer.SetAboutPlane(false, null);
        });
        gameObject.SetActive(false);
        Data.self.CurPlayer.SetAboutPlane(true, move);
        
        Data.self.objectPool.move.SetMove(move.myTF);
    }

    private void ShowDoors(bool isShow)
    {
        for (int i = 0; i < doors.Length; i++)
        {
            doors[i].SetActive(isShow);
        }
    }
    private void SetOthers(bool isShow)
    {
        for (int i = 0; i < others.Length; i++)
        {
            others[i].SetActive(isShow);
        }
    }
}
