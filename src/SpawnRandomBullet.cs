/*
 * Each time the object is enabled, it spawns one prefab picked at random from bullets at firePoint
 * and switches itself off, so enabling it again fires again.
 */
using UnityEngine;

public class SpawnRandomBullet : MonoBehaviour
{
	public GameObject[] bullets;

	public Transform firePoint;

	public SpawnRandomBullet()
	{
	}

	private void OnEnable()
	{
		// Integer Random.Range excludes the upper bound, so every index from 0 to Length - 1 can
		// be picked.
		Data.self.objectPool.SetSpawn(bullets[UnityEngine.Random.Range(0, (int)bullets.Length)], firePoint.position, Quaternion.identity, null, true);
		base.gameObject.SetActive(false);
	}
}
