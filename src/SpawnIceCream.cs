/*
 * On each enable it spawns the iceCream prefab from the pool at this position and links its bomfar
 * to monsterFox, so hits make the fox laugh. It then hides the fox's held ice cream and turns
 * itself off again.
 */
using UnityEngine;

public class SpawnIceCream : MonoBehaviour
{
    public GameObject iceCream;
    public Monster5 monsterFox;
    void OnEnable()
    {
        GameObject q=Data.self.objectPool.SetSpawn(iceCream, transform.position, Quaternion.identity, null, true);
        q.GetComponent<bomfar>().monsterFox = monsterFox;
        monsterFox.iceCream.SetActive (false);
        gameObject.SetActive(false);
    }
}
