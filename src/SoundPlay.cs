/*
 * Plays effectAC through SoundEffectMgr each time the object is enabled.
 */
using UnityEngine;

public class SoundPlay : MonoBehaviour 
{
	public AudioClip effectAC;
	void OnEnable()
	{
		SoundEffectMgr.self.SetPlayEffectAC(effectAC);
	}
}
