/*
 * While enabled, blocks player control and hides the HP display for CameraHideTm, then deactivates
 * itself after SkillContinueTm. OnDisable restores both flags even when the object is deactivated
 * early.
 */
using UnityEngine;
using System.Collections;

public class TankSkill : MonoBehaviour
{
    public float SkillContinueTm;
    public float CameraHideTm;

    void OnEnable()
    {
        Data.self.CurPlayer.IsDisControl = true;
        Tool.SetCoroutine(this, () =>
        {
            gameObject.SetActive(false);
        }, SkillContinueTm);

        StartCoroutine(SetShowCamera());
    }

    IEnumerator SetShowCamera()
    {
        Data.self.isNonShowHpTF = true;
        yield return new WaitForSeconds(CameraHideTm);
        Data.self.isNonShowHpTF = false;
    }

    void OnDisable()
    {
        Data.self.CurPlayer.IsDisControl = false;
        // This flag is also cleared here because a coroutine stops when its object is disabled
        // before CameraHideTm ends.
        Data.self.isNonShowHpTF = false;
    }
}
