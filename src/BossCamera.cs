/*
 * While enabled, it hides every object tagged "Sky" and sets the current player's IsDisControl
 * flag. On disable it shows those same objects again and clears the flag. Both steps are skipped
 * while the object pool is missing or still pre-spawning.
 */
using UnityEngine;


public class BossCamera : MonoBehaviour 
{
	/// <summary>
	/// Keeps the objects found at enable, so that the same ones are shown again on disable.
	/// </summary>
	GameObject[] normalQuad;

	void Start () 
	{

	}
	
	void OnEnable () 
	{
        if (Data.self.objectPool == null || Data.self.objectPool.isPreSpawn)
            return;
		normalQuad = GameObject.FindGameObjectsWithTag("Sky");
		for (int i = 0; i < normalQuad.Length; i++) 
		{
			normalQuad[i].SetActive(false);
		}
        Data.self.CurPlayer.IsDisControl = true;
	}
	void OnDisable () 
	{
        if (Data.self.objectPool == null || Data.self.objectPool.isPreSpawn)
            return;
        for (int i = 0; i < normalQuad.Length; i++)
		{
			normalQuad[i].SetActive(true);
		}
        Data.self.CurPlayer.IsDisControl = false;
    }
}
