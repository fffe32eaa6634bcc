/*
 * Sends its object back to the pool, or destroys it, once delayTime seconds have passed since the
 * object was last enabled.
 */
using UnityEngine;
namespace BRARIRA.Pooling {
    public class DelayRecycleOrDestroy : MonoBehaviour {

        public float delayTime;
        private float curDelayTime;

        private void OnEnable() {
            curDelayTime = delayTime + Time.time;
        }

        void Update() {
            if (curDelayTime <= Time.time) {
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
    }
}
