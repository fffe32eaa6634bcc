/*
 * Moves the current player along a Spring launch and restores it when the launch ends. BeforeBoard
 * picks what travels: either the sheep object taken out of a car, or the player object itself. It
 * pins the first and last path points to the player's start and endTarget, and disables the
 * player. AfterBoard depends on the moveObj chosen there. It reparents that object under endTarget
 * and destroys this board one second later.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class ChangeCarBoard : MonoBehaviour, IBoard
{
    private Spring spring;
    private GameObject moveObj;
    private static Action lk;
    private void Awake()
    {
        spring = GetComponentInChildren<Spring>();
    }

    public void BeforeBoard()
    {
        if (Data.self.CurPlayer.curType == RoleType.T_Car)
        {
            moveObj = Data.self.CurPlayer.GetComponent<Vehicle>().sheepObj;
            moveObj.transform.SetParent(null);
            // Points 0 and 2 are moved while the middle point keeps its scene position. Both must
            // be set before SpringPath.GetPoints is called at the end.
            spring.springPath.pathPointTFs[0].position = Data.self.CurPlayer.playerPos.position;
            spring.springPath.pathPointTFs[2].position = Data.self.CurPlayer.endTarget.position;
            Player p = Data.self.CurPlayer.sheep.GetComponent<Player>();
            Data.self.CurPlayer.enabled = false;
            p.SetState(Player.StateEnum.Board);
        }
        else
        {
            moveObj = Data.self.CurPlayer.gameObject;
            spring.springPath.pathPointTFs[0].position = Data.self.CurPlayer.myTF.position;
            spring.springPath.pathPointTFs[2].position = Data.self.CurPlayer.endTarget.position;
            Data.self.CurPlayer.enabled = false;
            Data.self.CurPlayer.shadowTF.gameObject.SetActive(false);
            Tool.SetCoroutine(this, () =>
            {
                Data.self.CurPlayer.SetState(Player.StateEnum.Board);
            }, 0.1f);
        }
        spring.SetMoveTF(moveObj.transform);
        GetComponent<SpringPath>().GetPoints();
    }
    public void AfterBoard()
    {
        if (Data.self.CurPlayer.scaleTween != null)
            Data.self.CurPlayer.scaleTween.Kill();
        moveObj.GetComponent<Sheep>().SetStateType(Sheep.StateType.Idle);
        moveObj.GetComponent<Sheep>().enabled = true;
        moveObj.transform.SetParent(Data.self.CurPlayer.endTarget, false);
        moveObj.transform.localPosition = Vector3.zero;
        moveObj.transform.localRotation = Quaternion.identity;
        PanelPushBuyCar.bePushXJJJ = true;
        Data.self.CurPlayer.bossCar.SetRush();
        Destroy(gameObject, 1);
    }
}
