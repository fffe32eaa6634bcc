/*
 * Serializable attack settings: a pre-phase flag, a repeat interval and a repeat count.
 */
using UnityEngine;
using KV;

[System.Serializable]
public class AttackConfig
{
	public bool beHasPre;
	
	public float repeatInternal;
	public int repeatTimes;
	
	public AttackConfig()
	{
		// New configs start at one repetition rather than zero.
		repeatTimes = 1;
	}
}
