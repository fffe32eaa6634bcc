/*
 * Plays one role level-up effect with two Animators: showRoleUpLv turns one of them on and stores
 * a callback. Update invokes the callback once the active animation reaches the end of its first
 * loop, or when the parent object is inactive.
 */
using UnityEngine;

public class ShowTips : MonoBehaviour
{
    public Animator ani_roleUpLv;  //角色提示，提升到Lv的特效
    public Animator ani_roleUpLv_LEVEL;  //角色提示，提升等级的特效
    private System.Action checkAction;
    private void OnEnable()
    {
        // A reused pooled instance starts with neither animation visible.
        ani_roleUpLv.gameObject.SetActive(false);
        ani_roleUpLv_LEVEL.gameObject.SetActive(false);
    }
    private void Update()
    {
        updateRoleUpLvAni();

        // Also ends the effect when its parent is hidden.
        if (!transform.parent.gameObject.activeSelf && checkAction != null)
        {
            checkAction();
        }
    }

    /// <summary>
    /// 角色等级提升动画
    /// </summary>
    public void showRoleUpLv(bool Level,System.Action _checkAction)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Ani);
        // false selects ani_roleUpLv, true selects ani_roleUpLv_LEVEL.
        if (!Level)
        {
            ani_roleUpLv.gameObject.SetActive(true);
        }
        else
        {
            ani_roleUpLv_LEVEL.gameObject.SetActive(true);
        }
        checkAction = _checkAction;
    }

    void updateRoleUpLvAni()
    {
        if (ani_roleUpLv.gameObject.activeSelf)
        {
            AnimatorStateInfo aniInfo = ani_roleUpLv.GetCurrentAnimatorStateInfo(0);
            // A normalizedTime of 1 or more on layer 0 means the current state has played through
            // at least once.
            if (aniInfo.normalizedTime >= 1)
            {
                if (checkAction != null)
                    checkAction();
            }
        }
        if (ani_roleUpLv_LEVEL.gameObject.activeSelf)
        {
            if (ani_roleUpLv_LEVEL.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                if (checkAction != null)
                    checkAction();
            }
        }

    }
}
