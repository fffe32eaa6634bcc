/*
 * Deactivates its object and the object's children on start, then reactivates them after delayTime
 * seconds via Invoke.
 */
using UnityEngine;

public class DelayEffect : MonoBehaviour {
	public float delayTime = 1.0f;
	// Use this for initialization
	void Start () {
		gameObject.SetActiveRecursively(false);
		Invoke("DelayFunc",delayTime);
	}
	
	void DelayFunc()
	{
		gameObject.SetActiveRecursively(true);
	}
}
