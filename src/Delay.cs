/*
 * Hides its GameObject on Start, then reactivates it after delayTime seconds through Invoke.
 */
using UnityEngine;

public class Delay : MonoBehaviour {
    public float delayTime = 1f;

	void Start () {
        gameObject.SetActive(false);
        Invoke("DelayFunc", delayTime);
    }

    void DelayFunc()
    {
        gameObject.SetActive(true);
    }
}
