/*
 * Hands the rider off a vehicle onto a spring path and then back into control as the current
 * player. A trigger on this object is passed to Spring, whose move calls BeforeBoard before its
 * path tween and AfterBoard when the tween completes. obj, isOnplane and plane carry state between
 * those two calls.
 */
using DG.Tweening;
using UnityEngine;

public class LockDownBoard : MonoBehaviour,IBoard
{
    private Spring spring;
    
    private GameObject obj;
    private bool isOnplane;
    private ElevatorMove plane;
    public bool isHuDun = true;
    
    private void Awake()
    {
        spring = GetComponentInChildren<Spring>();
    }

    public  void BeforeBoard()
    {
        // Read before sheepObj is cleared below, so obj stays the only reference to the rider.
        obj = Data.self.CurPlayer.GetComponent<Vehicle>().sheepObj;
        
        spring.SetMoveTF(obj.transform);
        obj.transform.SetParent(null);
        // The start point must move before GetPoints, which rebuilds the curve from pathPointTFs,
        // so the vehicle's seat becomes the launch point.
        spring.springPath.pathPointTFs[0].position = Data.self.CurPlayer.playerPos.position;
        GetComponent<SpringPath>().GetPoints();
        obj.GetComponent<Player>().SetState(Player.StateEnum.JumpOff);
        obj.GetComponent<Sheep>().enabled = false;
        Data.self.CurPlayer.sheepObj = null;

        // Read now, while CurPlayer is still the vehicle; AfterBoard makes the rider CurPlayer and
        // applies these values to it.
        isOnplane = Data.self.CurPlayer.isOnPlane;
        plane = Data.self.CurPlayer.elevatorMove;
    }

    public  void AfterBoard()
    {
        if (obj != null)
        {
            obj.GetComponent<Player>().enabled = true;
            Player p = obj.GetComponent<Player>();
            bool isRight = p.IsLookRight;
            p.thisRigidbody.isKinematic = false;
            p.moveTween = null;
            obj.transform.SetParent(null);
            obj.transform.rotation = Quaternion.identity;
            p.SetRotation(isRight);
            Data.self.CurPlayer = p;
            Data.self.CurPlayer.SetWaitSheep(true);
            Data.self.CurPlayer.SetHpInit(true);
            Data.self.SetEnemyTarget(); //设置目标
            if (isOnplane)
            {
                Data.self.CurPlayer.SetAboutPlane(true, plane);
            }

            if (isHuDun)
            {
                Data.self.CurPlayer.SetShieldBuff(3f);
            }
            
            Data.self.CurPlayer.SetInit();
            Data.self.CurPlayer.SetState(Player.StateEnum.BoardEnd);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        spring.OnTriggerEnter(other);
    }
}
