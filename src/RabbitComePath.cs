using UnityEngine;
using DG.Tweening;

/// <summary>
/// Empty component.
/// </summary>
public class RabbitComePath : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
