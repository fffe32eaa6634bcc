/*
 * Declares only empty Start and Update, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeUIImageTarget : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
