using UnityEngine;

public class ParticleMirror : MonoBehaviour
{
    public Vector3 origanlPt;
    public Vector3 origanlAngle;
    public Vector3 leftPt;
    public Vector3 leftAngle;

    bool isLookRight;

    void Update()
    {
        if (Data.self.CurPlayer == null)
            return;

        if (Data.self.CurPlayer.IsLookRight)
        {
            if (!isLookRight)
            {
                transform.localPosition = origanlPt;
                transform.localEulerAngles = origanlAngle;
                isLookRight = true;
            }
        }
        else
        {
            if (isLookRight)
            {
                transform.localPosition = leftPt;
                transform.localEulerAngles = leftAngle;
                isLookRight = false;
            }
        }
    }

    void OnEnable()
    {
        // The transform is put back at origanlPt when enabled, so it matches the right-facing
        // state; only a change of facing moves it afterwards.
        transform.localPosition = origanlPt;
        transform.localEulerAngles = origanlAngle;
        isLookRight = true;
    }
}
