/*
 * Marks a road segment: lastRoad is where the next piece attaches, and trigger requests it.
 */
using UnityEngine;

public class SingleRoad : MonoBehaviour
{

    public Transform lastRoad;
    public RoadCreatTrigger trigger;
    void Start()
    {
        if (lastRoad == null)
        {
            Debug.Log(name + "miss lastRoad");
            return;
        }
    }

    void Update()
    {

    }

}
