/*
 * Holds one pig's show state and passes it to its child Animator through the integer parameter
 * StateI. The various StateMachineBehaviours read curShowEnum and call SetState to move between
 * clips. Special clips also set an EndI, StartI or MiddleI index first. SetDead reparents the pig
 * and restricts it to the death chain, and re-enabling restores its original parent and position.
 */
using UnityEngine;

public class PigShow : MonoBehaviour
{
    private Transform myTF;
    private Animator animator;
    [System.NonSerialized]
    public ShowEnum curShowEnum;
    private Transform oriParent;
    private Vector3 oriLocalPos;

    /// <summary>
    /// These hold the last index given to SetSpecialEnd, SetSpecialStart or SetSpecialMiddle. Each
    /// one is pushed to the animator only when its state is entered.
    /// </summary>
    private int curEndI;
    private int curStartI;
    private int curMiddleI;
    [System.NonSerialized]
    public BossShoePig bossShoePig;
    /// <summary>
    /// Scripts such as SpecialStart, SpecialEnd and LandEscape check this id so that only one pig
    /// drives the boss.
    /// </summary>
    public int id;
    public SpecialAction[] specialAction;
    private bool beDead;

    void Awake()
    {
        myTF = transform;
        animator = GetComponentInChildren<Animator>();
        oriParent = myTF.parent;
        oriLocalPos = myTF.localPosition;
    }

    void OnEnable()
    {
        beDead = false;
        // This undoes the reparenting done by SetDead.
        myTF.SetParent(oriParent);
        myTF.localPosition = oriLocalPos;
        SetState(ShowEnum.Idle);
    }
    
    public void SetState(ShowEnum showEnum)
    {
        // A dead pig only accepts the death sequence states: Down, LandProvocation and LandEscape.
        if (beDead && showEnum != ShowEnum.Down && showEnum != ShowEnum.LandEscape && showEnum != ShowEnum.LandProvocation)
        {
            return;
        }
        // Setting the current state again is ignored, so the animator is not re-triggered.
        if (curShowEnum == showEnum)
        {
            return;
        }
        switch (showEnum)
        {
            case ShowEnum.SpecialEnd:
                animator.SetInteger("EndI", curEndI);
                break;

            case ShowEnum.SpecialStart:
                animator.SetInteger("StartI", curStartI);
                break;

            case ShowEnum.SpecialMiddle:
                animator.SetInteger("MiddleI", curMiddleI);
                break;
        }
        // The enum's integer value becomes StateI. For example, Idle is sent as 4.
        animator.SetInteger("StateI", (int)showEnum);
        curShowEnum = showEnum;
    }

    public void SetSpecialEnd(int index)
    {
        // This is a no-op if this pig has no matching clip for the index. The index must be within
        // specialAction.
        if (!specialAction[index].beHasSpecialEnd)
        {    
            return;
        }
        curEndI = index;
        SetState(ShowEnum.SpecialEnd);
    }

    public void SetSpecialStart(int index)
    {
        if (!specialAction[index].beHasSpecialStart)
        {
            return;
        }
        curStartI = index;
        SetState(ShowEnum.SpecialStart);
    }

    public void SetSpecialMiddle(int index)
    {
        if (!specialAction[index].beHasSpecialMiddle)
        {
            return;
        }
        curMiddleI = index;
        SetState(ShowEnum.SpecialMiddle);
    }

    public void SetBoss(BossShoePig boss)
    {
        bossShoePig = boss;
    }

    public void SetDead(Transform parent)
    {
        beDead = true;
        myTF.SetParent(parent);
    }

    /// <summary>
    /// The animator reads these as integers. None is 0 and each following member counts up by one,
    /// so SpecialMiddle is 10, and reordering the members changes the values the animator sees.
    /// </summary>
    public enum ShowEnum
    {
        None  = 0,
        SpecialEnd,
        SpecialStart,
        Hurt,
        Idle,
        ComeProvocation,
        CarProvocation,
        Down,
        LandEscape,
        LandProvocation,
        SpecialMiddle,
    }

    [System.Serializable]
    public class SpecialAction
    {
        public bool beHasSpecialStart;
        public bool beHasSpecialMiddle;
        public bool beHasSpecialEnd;
    }
}
