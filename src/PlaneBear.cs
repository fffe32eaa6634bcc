/*
 * Drives a character Animator through StateI and per-state index parameters. It picks the second
 * variant of idle, pose and rush when the FollowC found on this object or a parent has id 4. It
 * enters Idle in Awake and returns to Idle after a pose clip finishes; Rush and Idle last until
 * changed from outside.
 */
using UnityEngine;

public class PlaneBear : MonoBehaviour
{
    public enum StateType
    {
        None,
        Idle,
        Pose,
        Rush,
    }
    
    StateType curStateType;

    Animator animator;
    AnimatorStateInfo stateInfo;

    int idleI, poseI, rushI;

    FollowC followc;


    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        followc = GetComponentInParent<FollowC>();

        // Any id other than 4 uses index 0 for all three variants, and this lookup requires a
        // FollowC to be present.
        idleI = followc.id == 4 ? 1 : 0;
        poseI = followc.id == 4 ? 1 : 0;
        rushI = followc.id == 4 ? 1 : 0;

        SetStateType(StateType.Idle);
    }

    void Update()
    {
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);

        CheckState();
    }

    public void SetStateType(StateType state)
    {
        SetAnimator(state);
    }

    void SetAnimator(StateType state)
    {
        switch(state)
        {
            case StateType.Idle:
                animator.SetInteger("IdleI", idleI);
                break;
            
            case StateType.Pose:
                animator.SetInteger("PoseI", poseI);
                break;

            case StateType.Rush:
                animator.SetInteger("RushI", rushI);
                break;
        }

        animator.SetInteger("StateI", (int)state);
        curStateType = state;
    }

    void CheckState()
    {
        switch(curStateType)
        {
            case StateType.Pose:
                // Checking the clip name stops the return to Idle from firing before the Animator
                // has entered the pose state.
                if(stateInfo.IsName("Pose" + poseI) && stateInfo.normalizedTime >= 1)
                {
                    SetStateType(StateType.Idle);
                }
                break;
        }
    }
}
