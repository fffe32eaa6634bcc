/*
 * When the player object enters, asks EndLessModeMgr for one more road piece, latched by
 * isTrigger, which OnLoadNextRoad re-arms.
 */
using UnityEngine;

public class RoadCreatTrigger : MonoBehaviour
{
    public bool isTrigger;

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer && !isTrigger && other.gameObject.GetComponent<Player>() != null)
        {
            EndLessModeMgr.Instance.OnLoadNextRoad();
            isTrigger = true;
        }
    }
}
