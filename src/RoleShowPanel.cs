/*
 * Each enable hides every tank and plane preview. ShowRolePanel then shows one preview by index:
 * from planesTF for cars and from tanksTF for every other role type. Null slots are skipped.
 */
using UnityEngine;

public class RoleShowPanel:MonoBehaviour
{
    public Transform[] tanksTF;
    public Transform[] planesTF;

    void OnEnable()
    {
        HideTransform();
    }

    public void ShowRolePanel(RoleType roleType, int roleI)
    {
        if(roleType == RoleType.T_Car)
        {
            // roleI must lie within the array. Previews shown earlier stay visible until the next
            // OnEnable hides them.
            if (planesTF[roleI]) { planesTF[roleI].gameObject.SetActive(true); }
        }
        else
        {
            if (tanksTF[roleI]) { tanksTF[roleI].gameObject.SetActive(true); }
        }
    }

    void HideTransform()
    {
        for (int x = 0; x < tanksTF.Length; x++)
        {
            if (tanksTF[x]) { tanksTF[x].gameObject.SetActive(false); }
        }
        for (int x = 0; x < planesTF.Length; x++)
        {
            if (planesTF[x]) { planesTF[x].gameObject.SetActive(false); }
        }
    }
}
