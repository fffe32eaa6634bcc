/*
 * Each time it is enabled, spawns bulletNum prefabs picked at random from bullets at firePoint,
 * jianGeTime seconds apart. It then spawns yuJingEffect at the player's position and disables
 * itself.
 */
using UnityEngine;
using System.Collections;

public class ShowBullet : MonoBehaviour
{
    public GameObject[] bullets;
    public int bulletNum = 3;
    public float jianGeTime = 0.5f;
    public Transform firePoint;
    public GameObject yuJingEffect;

    void OnEnable()
    {
        StartCoroutine(BulletShow());
    }
    IEnumerator BulletShow()
    {
        for (int i = 0; i < bulletNum; i++)
        {
            // Random.Range with ints excludes the upper bound, so every element of bullets can be
            // picked.
            Data.self.objectPool.SetSpawn(bullets[Random.Range(0, bullets.Length)], firePoint.position, Quaternion.identity, null, true);
            yield return new WaitForSeconds(jianGeTime);
        }
        Data.self.objectPool.SetSpawn(yuJingEffect, Data.self.CurPlayer.myTF.position, Quaternion.identity, null, true);
        gameObject.SetActive(false);        
    }    
}
