/*
 * Deactivates its object, rather than destroying it, t seconds after each enable; every enable
 * restarts the timer.
 */
using UnityEngine;
using System.Collections;

public class autoDestroy : MonoBehaviour {
	public float t;
    void OnEnable() {
        StartCoroutine(disabled());
    }

    IEnumerator disabled() {
        yield return new WaitForSeconds(t);
        gameObject.SetActive(false);
    }
}
