/*
 * One-shot trigger that runs SetFly when a player enters, then deactivates itself; OnEnable
 * re-arms it.
 */
using UnityEngine;

public class StartFly : MonoBehaviour
{
    private bool isCollider;
    private Vector3 fixPos = new Vector3(0, -10, 10);

    private void OnEnable()
    {
        isCollider = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isCollider)
            return;

        if (other.gameObject.layer == Data.self.playerLayer && other.GetComponent<Player>() != null)
        {
            // Set before deactivation so that a second overlapping collider cannot trigger it
            // twice.
            isCollider = true;
            SetFly();
            gameObject.SetActive(false);
        }
    }

    private void SetFly()
    {
    }
}
