/*
 * StartAttack waits delay seconds in a coroutine. Type 1 then spawns gas at firePoint1, and type 2
 * spawns a random bullet at firePoint2; any other type spawns nothing. The wait is lost if the
 * object is deactivated first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class BossShoeAttack : MonoBehaviour {

    public GameObject[] bullets;
    public GameObject gas;

    public Transform firePoint1;
    public Transform firePoint2;

    public void StartAttack(int type, float delay)
    {
        StartCoroutine(StartAttackCor(type, delay));
    }

    IEnumerator StartAttackCor(int type, float delay)
    {
        yield return new WaitForSeconds(delay);
        if(type == 1)
        {
            Data.self.objectPool.SetSpawn(gas, firePoint1.position, Quaternion.identity, null, true);
        }
        else if(type == 2)
        {
            // Integer Random.Range excludes its upper bound, so every index from 0 to Length-1 can
            // be picked.
            Data.self.objectPool.SetSpawn(bullets[UnityEngine.Random.Range(0, bullets.Length)], firePoint2.position, Quaternion.identity, null, true);
        }
    }
    
}
