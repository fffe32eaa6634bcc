/*
 * Drives a character Animator through an integer StateI parameter. SetStateType writes the
 * per-state index and the state number, and Update reads layer 0 each frame so that the pose,
 * hurt, win and skill states fall back to Idle once their clip has played through. Enabling the
 * object restarts the Idle clip picked by idleI.
 */
using UnityEngine;

public class CarBear : MonoBehaviour 
{
	/// <summary>
	/// Each member's numeric value is what gets written to StateI, so reordering them changes which
	/// Animator state each one selects.
	/// </summary>
	public enum StateType
    {
        None,
        Idle,
        Pose,
        Hurt,
        Win,
        Skill,
        Stun,
    }

    StateType curStateType;

    Animator animator;
    AnimatorStateInfo stateInfo;

    int poseI;
    public int idleI;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        // poseI is not changed anywhere here, so Pose always checks against "Pose0".
        poseI = 0;
    }

    void OnEnable()
    {
        animator.Play("Idle" + idleI, -1, 0);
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
        }

        animator.SetInteger("StateI", (int)state);
        curStateType = state;
    }

    void CheckState()
    {
        switch(curStateType)
        {
            case StateType.Pose:
                // Matching the clip name as well as normalizedTime >= 1 stops the check from
                // firing on the previous clip before the Animator has switched; Idle, Stun and
                // None have no automatic exit.
                if(stateInfo.IsName("Pose" + poseI) && stateInfo.normalizedTime >= 1)
                {
                    SetStateType(StateType.Idle);
                }
                break;

            case StateType.Hurt:
                if(stateInfo.IsName("Hurt") && stateInfo.normalizedTime >= 1)
                {
                    SetStateType(StateType.Idle);
                }
                break;
            
            case StateType.Win:
                if(stateInfo.IsName("Win") && stateInfo.normalizedTime >= 1)
                {
                    SetStateType(StateType.Idle);
                }
                break;

            case StateType.Skill:
                if(stateInfo.IsName("Skill") && stateInfo.normalizedTime >= 1)
                {
                    SetStateType(StateType.Idle);
                }
                break;
        }
    }
}
