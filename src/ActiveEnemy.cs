/*
 * Activates a scene enemy group the first time a player enters this trigger, after setting the
 * group's detection radius at startup.
 */
using UnityEngine;

public class ActiveEnemy : MonoBehaviour {

    public SceneEnemyCreat enemyCreate;
    /// <summary>
    /// Latches after the first valid entry, so further entries do nothing.
    /// </summary>
    private bool isTriggle;
	// Use this for initialization
	void Start () {
        
        enemyCreate.SetDetectionRadius();
	}

    void OnTriggerEnter(Collider other)
    {
        if (isTriggle)
            return;
        if (other.gameObject.layer== Data.self.playerLayer)
        {
            // Colliders on the player layer that have no Player component are ignored and do not
            // set the latch.
            if (other.gameObject.GetComponent<Player>() == null)
            {
                return;
            }
            
            enemyCreate.ActiveEnemies();
            isTriggle = true;
        }
    }
}
