/*
 * Recycles or destroys its object delayTime seconds after each enable, spawning deadEffect at its
 * position when one is set.
 */
using UnityEngine;

public class DelayDestory : MonoBehaviour
{
	public float delayTime;
	private float curDelayTime;
	public GameObject deadEffect;

	void OnEnable(){
		curDelayTime = delayTime + Time.time;
	}

	void Update()
	{
		if (curDelayTime <= Time.time) {
			Pool.SetRecycleOrDestroy(gameObject);
			if (deadEffect) {
				Data.self.objectPool.SetSpawn (deadEffect, transform.position, Quaternion.identity, null, true);
			}
		}
	}
}
