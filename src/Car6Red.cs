/*
 * Starts the linked TurnRed flash each time this object is enabled.
 */
using UnityEngine;

public class Car6Red : MonoBehaviour 
{
	public TurnRed turnRed;
	
	void OnEnable () 
	{
		turnRed.SetTurnRed();  
	}
}
