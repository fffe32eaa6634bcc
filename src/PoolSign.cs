/*
 * Tags a pool instance with its holder, and restores the scale it had at Awake whenever it is
 * disabled, so scale changes do not carry over into reuse.
 */
using UnityEngine;

public class PoolSign : MonoBehaviour
{
    public Transform spawnParentTF;
    private Vector3 localScale;

    protected void Awake()
    {
        localScale = transform.localScale;
    }

    protected void OnDisable()
    {
        transform.localScale = localScale;
    }
}
