/*
 * Flashes red for ShowRedTime seconds. It either tints the second material of each listed renderer
 * a translucent red or, when beRedMaterials is set, activates the listed objects. While this
 * object is active, Update counts the time down and then calls SetTurnInit, which restores the
 * saved tint or hides the objects and deactivates this object.
 */
using UnityEngine;

public class TurnRed : MonoBehaviour 
{
	public bool beRedMaterials;
    public float ShowRedTime;
	float showTime;
    public GameObject[] materialObj;
	
	Color initColor;

	void Awake()
	{
		// In tint mode, the original colour is read from the first object's second material; in
		// object mode, the objects start hidden.
		if(!beRedMaterials)
		{ 
			if(materialObj.Length > 0)
			{
				Material startMt = null;
				if(materialObj[0] && materialObj[0].GetComponent<Renderer>().materials.Length > 1)
				{
					startMt = materialObj[0].GetComponent<Renderer>().materials[1];
					if(startMt)
					{
						initColor = startMt.GetColor("_TintColor");
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < materialObj.Length; i++)
			{
				materialObj[i].SetActive(false);
			}
		}
        
	}
	
	void Update()
	{
		showTime -= Tool.deltaTime;
		
		if(showTime <= 0)
		{
			gameObject.SetActive(false);
			SetTurnInit();
		}
	}
	
	public void SetTurnRed()
	{
		// Calling this again while red restarts the full duration; for example, ShowRedTime 0.5
		// gives another half second.
		showTime = ShowRedTime;
		gameObject.SetActive(true);
		if(!beRedMaterials)
		{
			for (int i = 0; i < materialObj.Length; i++)
			{
				if(materialObj[i])
				{
					int mtLen = materialObj[i].GetComponent<Renderer>().materials.Length;
					if(mtLen > 1)
					{
						materialObj[i].GetComponent<Renderer>().materials[1].SetColor("_TintColor" , new Color(1,0,0,0.25f));
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < materialObj.Length; i++)
			{
				
				materialObj[i].SetActive(true);
				
			}
		}
	}
	
	public void SetTurnInit()
	{
		if(!beRedMaterials)
		{
			for (int i = 0; i < materialObj.Length; i++)
			{
				if(materialObj[i])
				{
					int mtLen = materialObj[i].GetComponent<Renderer>().materials.Length;
					if(mtLen > 1)
					{
						materialObj[i].GetComponent<Renderer>().materials[1].SetColor("_TintColor" , initColor);
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < materialObj.Length; i++)
			{
				materialObj[i].SetActive(false);
			}
		}
	
		gameObject.SetActive(false);
	}
	
}
