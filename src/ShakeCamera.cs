/*
 * Shakes the screen with the chosen shake type each time the object is enabled.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour {
    public ShakeType shakeType;
    void OnEnable()
    {
     CameraMgr.self.shakeScreen(shakeType);
   }
}
