/*
 * On every enable, sets this object's scale to bigScale times boss_pig's current local scale.
 */
using UnityEngine;

public class BigBossPig : MonoBehaviour
{
    public Transform boss_pig;
    public float bigScale;
    void OnEnable()
    {
        transform.localScale = bigScale * boss_pig.transform.localScale;
    }
}
