/*
 * Watches the ParticleSystem on this object and, once it and its children are no longer alive,
 * hides or recycles TargetObj, or this object when TargetObj is unset. The check runs in a
 * coroutine that polls every frame. Start begins it the first time, and OnEnable restarts it on
 * each later enable, because deactivating the object stops its coroutines.
 */
using System.Collections;
using UnityEngine;

namespace BRARIRA.Pooling
{
    [RequireComponent(typeof(ParticleSystem))]
    public class ParticleAutoRecycleOrDestroy : MonoBehaviour
    {
        public GameObject TargetObj;
        public bool isOnlyHide;
        private ParticleSystem ThisParticleSystem;
        private bool isStarted;

        protected void Awake()
        {
            ThisParticleSystem = GetComponent<ParticleSystem>();
        }

        protected void OnEnable()
        {
            // Unity calls OnEnable before Start on the first enable, so this guard stops two
            // coroutines from running at once; Start launches the first one.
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
                yield return null;
                // Passing true makes IsAlive also count child particle systems, so the object is
                // kept until every child has finished too.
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
}
