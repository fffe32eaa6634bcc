/*
 * Plays a timed series of skill-camera toggles, then hides or recycles its object, or does nothing
 * further when destroyType is Null. OnEnable restarts at step 0 with the first step's delay. Each
 * Update, once Tool.time passes the deadline, applies the current step's isShow, moves to the next
 * step and times that step's delay from the current moment, so the delays add up.
 */
using UnityEngine;

public class ChangeBlackCamera : MonoBehaviour {
public enum DestroyType
    { 
        Null,
        Hide,
        RecycleOrDestroy,
    }
   [System.Serializable]
    public class Step
    {
        public float delayTime;
        public bool isShow;
    }

    public Step[] steps;
    int curStepI;
    float curDelayTime;

    public DestroyType destroyType;

	void OnEnable () {
        curStepI = 0;
        if (steps.Length>0)
        {
            curDelayTime = steps[0].delayTime + Tool.time;
        }
        else
        {
            // With no steps the deadline is already due, so the first Update goes straight to the
            // end action.
            curDelayTime = 0;
        }

	}
	
	void Update () {
       if (curDelayTime<=Tool.time)
       {
           if (curStepI<steps.Length)
           {
               if (CameraMgr.self!=null)
               {
                   CameraMgr.self.SetSkillCamera(steps[curStepI].isShow);
               }
               curStepI += 1;
               if (curStepI < steps.Length)
               {
                   curDelayTime = steps[curStepI].delayTime + Tool.time;
               }
           }
           else
           {
               // Once every step has been applied, this branch is checked every frame. With
               // DestroyType.Null the object stays active and does nothing more.
               if (destroyType==DestroyType.RecycleOrDestroy)
               {
                   Pool.SetRecycleOrDestroy(gameObject);
               }
               else if (destroyType == DestroyType.Hide)
               {
                   gameObject.SetActive(false);
               }
           }
       }
	}
}
