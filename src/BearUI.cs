/*
 * Drives a character Animator between idle and pose states. SetStateType writes the variant index
 * and the StateI integer. Update polls layer 0 so that a finished pose returns to idle. OnEnable
 * always restarts in Idle.
 */
using UnityEngine;

public class BearUI : MonoBehaviour
{
    BearUI.StateType curStateType;

    Animator animator;
    AnimatorStateInfo stateInfo;

    public int idleI;
    /// <summary>
    /// CheckState expects the playing state to be named "Pose" plus this number, e.g. Pose2 when
    /// poseI is 2.
    /// </summary>
    public int poseI;

    public enum StateType
    {
        None,
        Idle,
        Pose,
    }
    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }

    // Use this for initialization
    void OnEnable()
    {
        SetStateType(StateType.Idle);
    }

    // Update is called once per frame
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
        switch (state)
        {
            case StateType.Idle:
                animator.SetInteger("IdleI", idleI);
                break;
            case StateType.Pose:
                animator.SetInteger("PoseI", poseI);
                break;
        }

        // StateI takes the enum's integer value, so Idle writes 1 and Pose writes 2.
        animator.SetInteger("StateI", (int)state);
        curStateType = state;
    }

    void CheckState()
    {
        switch (curStateType)
        {
            case StateType.None:
                break;
            case StateType.Idle:
                break;
            case StateType.Pose:
                // Only a completed play of the matching pose clip returns to Idle, because it
                // needs both the state name and a normalizedTime of at least 1.
                if (stateInfo.IsName("Pose"+poseI) && stateInfo.normalizedTime >= 1.0f)
                {
                    SetStateType(BearUI.StateType.Idle);
                }
                break;
        }
    }
}
