/*
 * Empty component: Start and Update have no body, so attaching it has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class MemeberProperty : MonoBehaviour {

    void Start () {
	
	}
	
	void Update () {
	
	}

   
    

}
