/*
 * Describes one effect fired at a point in an animation: it hides an object, spawns a pooled copy
 * of it at an offset, or shows it, and plays its sound clip in every case.
 */
using UnityEngine;
using KV;

[System.Serializable]
public class AnimaPointEffect 
{
	public float aniTime;
	
	public bool beCreatObj;
	public bool beDisappearObj;
    public GameObject effectObj;
	public AudioClip effectAudioClip;

	
	[VisibilityWithBool("beCreatObj",true)]
	public Transform effectPos;
	[VisibilityWithBool("beCreatObj",true)]
	public Vector3 disPos;
	
    public void SetAnimaPoint()
    {
		// beDisappearObj is checked first, so with both flags set the object is only hidden and
		// nothing is spawned.
		if(beDisappearObj)
		{
			effectObj.SetActive(false);
		}
		else if(beCreatObj)
		{
			Data.self.objectPool.SetSpawn(effectObj, effectPos.position+disPos , Quaternion.identity);
		}               
		else
		{
			effectObj.SetActive(true);
		}
		
		SoundEffectMgr.self.SetPlayEffectAC(effectAudioClip);
    }
}
