/*
 * Hides or recycles TargetObj, or this object when TargetObj is unset, once its ParticleSystem and
 * children are no longer alive, checking every quarter second. Start begins the check, and
 * OnEnable restarts it on later enables, because disabling the object stops its coroutine.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleAutoDestroy : MonoBehaviour
{
    public GameObject TargetObj;
    public bool isOnlyHide;
    private ParticleSystem ThisParticleSystem;
    /// <summary>
    /// One static WaitForSeconds is shared by every instance, so each poll reuses it instead of
    /// allocating a new wait.
    /// </summary>
    private static WaitForSeconds checkCdWFS = new WaitForSeconds(0.25f);
    private bool isStarted;

    protected void Awake()
    {
        ThisParticleSystem = GetComponent<ParticleSystem>();
    }

    protected void OnEnable()
    {
        // This is skipped on the first enable because Start, which Unity runs after OnEnable,
        // starts the check itself.
        if (isStarted)
        {
            StartCoroutine(CheckIfAlive());
        }
    }

    protected void Start()
    {
        isStarted = true;
        StartCoroutine(CheckIfAlive());
    }

    protected IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return checkCdWFS;
            if (!ThisParticleSystem.IsAlive(true))
            {
                if (isOnlyHide)
                {
                    if (TargetObj == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        TargetObj.SetActive(false);
                    }
                }
                else
                {
                    if (TargetObj == null)
                    {
                        Pool.SetRecycleOrDestroy(gameObject);
                    }
                    else
                    {
                        Pool.SetRecycleOrDestroy(TargetObj);
                    }
                }
                break;
            }
        }
    }
}
