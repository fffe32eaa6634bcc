using UnityEngine;

// A role model in the garage rows and the endless reward panels (CarportRoles, ShowTanks): it knows
// its role index and plays its Appear, Special and Transform (car to robot) clips.
public class UiRole : MonoBehaviour
{
    public Animator myAnimator;
    public bool BeHuangJin;

    [System.NonSerialized]
    public int roleI;

    public void SetRoleI(int index)
    {
        roleI = index;
    }

    public void showRoleAppear()
    {
        myAnimator.Play("Appear", -1, 0);
    }

    public void SetShowSpecialAni()
    {
        myAnimator.Play("Special", -1, 0);
    }

    public void ShowTransformCarToRobot()
    {
        myAnimator.Play("Transform", -1, 0);
    }
}
