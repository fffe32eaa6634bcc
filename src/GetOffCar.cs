/*
 * Dismounts a vehicle player on first contact and can leave the current car model parked at
 * carPos. isTrigger is reset on enable, so a reactivated trigger fires again. The static
 * beGetOffCar flag is set on any player-layer contact before that, even without a Vehicle.
 */
using UnityEngine;

/// <summary>
/// 碰撞获取下车效果
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class GetOffCar : MonoBehaviour
{
    public static bool beGetOffCar;
    private bool isTrigger;
    /// <summary>
    /// 汽车位置
    /// </summary>
    public Transform carPos;

    public void OnEnable()
    {
        isTrigger = false;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer && !isTrigger)
        {
            if (other.GetComponent<Vehicle>() != null)
            {
                other.GetComponent<Vehicle>().ToGround();
                isTrigger = true;
                if (carPos != null)
                {
                    GameObject car = Instantiate(GamePlayers.self.cars[Data.self.curCarI].gameObject, carPos.position, Quaternion.identity) as GameObject;
                    // For car index 5, the spawned model shows its robot form instead of its car.
                    if (Data.self.curCarI == 5)
                    {
                        car.GetComponent<Player_CarAndRobot>().playerCar.gameObject.SetActive(false);
                        car.GetComponent<Player_CarAndRobot>().playerRobort.gameObject.SetActive(true);
                    }

                }
            }
            beGetOffCar = true;
        }
    }
}
