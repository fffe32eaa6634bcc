/*
 * A prop whose maxHP is spent as health. The hit that takes it to zero or below knocks it away
 * with an explosion from the hit position.
 */
using UnityEngine;

public class Decoration : MonoBehaviour
{
    public int maxHP;
    public float force;
    private Rigidbody thisRigidbody;
    [System.NonSerialized]
    public bool isDead;
    private void Awake()
    {
        thisRigidbody = GetComponent<Rigidbody>();
        isDead = false;
    }
    public void ReceiveAttack(int attack, Vector3 explosionPosition)
    {
        if (isDead)
            return;
        maxHP -= attack;
        if (maxHP <= 0)
        {
            Debug.Log("没血了");
            isDead = true;

            // Radius 0 applies the full force whatever the distance.
            thisRigidbody.AddExplosionForce(force, explosionPosition, 0, 0.8f);
        }
    }
}
