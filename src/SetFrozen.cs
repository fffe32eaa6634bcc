/*
 * Gives a frozen look by setting a grey, half-transparent _TintColor on the third material of each
 * listed renderer and activating this object. SetTurnInit undoes this by restoring the saved
 * colour and deactivating. Renderers with two or fewer materials are skipped.
 */
using UnityEngine;

public class SetFrozen : MonoBehaviour {

	public GameObject[] materialObj;
	
	/// <summary>
	/// One colour, taken from the first object, is used to restore every object.
	/// </summary>
	Color initColor;

	/// <summary>
	/// The original tint is read from slot 2 of the first object, and SetTurnInit restores slot 2
	/// with it.
	/// </summary>
	void Awake()
	{
		if(materialObj.Length > 0)
		{
			Material startMt = null;
			if(materialObj[0] && materialObj[0].GetComponent<Renderer>().materials.Length > 2)
			{
				startMt = materialObj[0].GetComponent<Renderer>().materials[2];
				if(startMt)
				{
					// If the first object is missing or has too few materials, initColor keeps its
					// default value.
					initColor = startMt.GetColor("_TintColor");
				}
			}
		}
        
	}

	public void SetTurnFrozen()
	{
		gameObject.SetActive(true);
		for (int i = 0; i < materialObj.Length; i++)
		{
			if(materialObj[i])
			{
				int mtLen = materialObj[i].GetComponent<Renderer>().materials.Length;
				if(mtLen > 2)
				{
					materialObj[i].GetComponent<Renderer>().materials[2].SetColor("_TintColor" , new Color(0.5f,0.5f,0.5f,0.5f));
				}
			}
		}
	}
	public void SetTurnInit()
	{
		for (int i = 0; i < materialObj.Length; i++)
		{
			if(materialObj[i])
			{
				int mtLen = materialObj[i].GetComponent<Renderer>().materials.Length;
				if(mtLen > 2)
				{
					materialObj[i].GetComponent<Renderer>().materials[2].SetColor("_TintColor" , initColor);
				}
			}
		}
	
		gameObject.SetActive(false);
	}
}
