/*
 * Hands StartLava to Tool.SetCoroutine; StartLava static-batches this object's child meshes.
 */
using UnityEngine;

public class StaticCombine : MonoBehaviour 
{

	// Use this for initialization
	void Start ()
    {
        Tool.SetCoroutine(this, StartLava, 3f, false);
	}

    void StartLava()
    {
        StaticBatchingUtility.Combine(gameObject);
    }
	
}
