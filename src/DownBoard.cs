/*
 * Throws the sheep rider off the current vehicle and makes it the player. BeforeBoard detaches the
 * sheep, starts the spring from the vehicle's playerPos and clears the vehicle's sheepObj.
 * AfterBoard re-enables the rider's Player and swaps Data.self.CurPlayer to it. It also carries
 * over any elevator ride, re-targets enemies and, when isHuDun is set, gives a 3 s shield.
 */
using UnityEngine;

public class DownBoard : MonoBehaviour, IBoard
{
    private Spring spring;
    private GameObject obj;
    public bool isHuDun = true;
    private void Awake()
    {
        spring = GetComponentInChildren<Spring>();
    }

    public void BeforeBoard()
    {
        obj = Data.self.CurPlayer.GetComponent<Vehicle>().sheepObj;
        spring.SetMoveTF(obj.transform);
        obj.transform.SetParent(null);
        spring.springPath.pathPointTFs[0].position = Data.self.CurPlayer.playerPos.position;
        GetComponent<SpringPath>().GetPoints();
        obj.GetComponent<Player>().SetState(Player.StateEnum.JumpOff);
        obj.GetComponent<Sheep>().enabled = false;
        Data.self.CurPlayer.sheepObj = null;
    }

    public void AfterBoard()
    {
        if (obj != null)
        {
            obj.GetComponent<Player>().enabled = true;
            var p = obj.GetComponent<Player>();
            p.thisRigidbody.isKinematic = false;
            p.moveTween = null;
            // Elevator state is read from the old player before CurPlayer is reassigned below, so
            // the new player resumes the same ride.
            bool isonplane = Data.self.CurPlayer.isOnPlane;
            ElevatorMove move = Data.self.CurPlayer.elevatorMove;
            obj.transform.SetParent(null);
            obj.transform.rotation = Quaternion.identity;
            Data.self.CurPlayer = p;
            Data.self.CurPlayer.SetWaitSheep(true);
            Data.self.CurPlayer.SetHpInit(true);
            Data.self.SetEnemyTarget();
            if (isonplane)
            {
                Data.self.CurPlayer.SetAboutPlane(true, move);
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
