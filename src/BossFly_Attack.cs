/*
 * A component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class BossFly_Attack : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
