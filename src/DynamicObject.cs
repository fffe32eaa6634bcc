/*
 * Drives an animator from the weather: each new weatherType is passed as the StateI integer, and
 * repeats are skipped.
 */
using UnityEngine;

public class DynamicObject : MonoBehaviour
{
    private weatherType curType;
    private Animator animator;
    private void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }
    public void SetState(weatherType type)
    {
        if (curType == type)
            return;
        curType = type;
        animator.SetInteger("StateI", (int)type);
    }
}
