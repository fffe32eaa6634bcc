using UnityEngine;

// Scales the particle effect under it with the model it belongs to: particles in local scaling mode
// ignore their parents' scale, so the model's scale is put on this transform.
public class MyParticleScaler : MonoBehaviour
{
    Vector3 initScale;

    public void SetParticleScale(float scale)
    {
        if (initScale == Vector3.zero)
        {
            initScale = transform.localScale;
        }
        transform.localScale = initScale * scale;
    }
}
