/*
 * Holds four combo transforms set in the inspector; Start and Update do nothing.
 */
using UnityEngine;

public class CombShow : MonoBehaviour 
{
	public Transform comb0;
	public Transform comb1;
	public Transform comb2;
	public Transform comb3;

	void Start () 
	{
		
		
	
	}
	
	void Update () 
	{
		
	}
}
