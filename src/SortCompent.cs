/*
 * Shows a role's star-tier image, level text and a combat-power number that counts up or down to
 * its new value. showSort reads level, star tier and power from the role config and save data,
 * sets the target power and works out a per-frame step. Update then calls showFightAni each frame,
 * which adds that step to the shown value until it reaches the target and writes it to fightNum.
 * When the target went up, the power-up marker is shown and a scale bounce plays once counting
 * ends. SetStarLVAni remembers the last role and level so the star effect plays only when the same
 * role reaches level 11.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class SortCompent : MonoBehaviour {
    public Image starLvImg;
    public Image sortNameImg;
    public Text[] roleLvTX;
    public SpriteNumber fightNum;
    /// <summary>
    /// 战力增加通知
    /// </summary>
    public Transform fightUpAni;
    /// <summary>
    /// 战力增加的数值光点线
    /// </summary>
    public Transform fightLineAni;
    /// <summary>
    /// 5级后到10级的特效
    /// </summary>
    public Animator starLVAni;

    /// <summary>
    /// Value currently on screen. It is kept between showSort calls, so each new count starts from
    /// the number shown before, or from 0 the first time.
    /// </summary>
    private int lastfightnum = 0;
    /// <summary>
    /// Per-frame step toward nextfightnum. It is negative when the target is lower.
    /// </summary>
    private int disfightnum;
    private int nextfightnum;

    /// <summary>
    /// Role and level from the previous SetStarLVAni call, used to spot a level change on the same
    /// role.
    /// </summary>
    RoleType _lastRoleType = RoleType.T_None;
    int _lastRoleI = 0;
    int _lastLV = 0;
    /// <summary>
    /// 战力以及刺激战力条的tween回调
    /// </summary>
    Tweener tweenfightani;
    bool showfightani = false;
    void Start()
    {
        if(fightUpAni != null)
        {
            fightUpAni.gameObject.SetActive(false);
        }
    }
    void OnEnable()
    {
        if(starLVAni)
        {
            starLVAni.enabled = false;
        }
    }

    void Update()
    {
        showFightAni();
    }
    public void SetStarLVAni(RoleType roletType, int roleI, int lv)
    {
        // Plays only when the same type and index come back with a changed level that is now 11.
        // For example, the same role going from 10 to 11 plays it, but switching to a different
        // role that is already at 11 does not.
        if (starLVAni && roletType == _lastRoleType && _lastRoleI == roleI && _lastLV != lv && lv == 11)
        {
            starLVAni.enabled = true;
            starLVAni.Play("StarLV", -1, 0);
        }
        // Recorded on every call, whether or not the effect played, so the next call compares
        // against this one.
        _lastRoleType = roletType;
        _lastRoleI = roleI;
        _lastLV = lv;
    }
    public void showSort(RoleType roleType, int roleI)
    {
        hideTransform();

        RoleData roleData = RoleDataConfig.self.GetRoleData(roleType, roleI);
        int maxLV = RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI);

        if (sortNameImg)
        {
            sortNameImg.sprite = roleData.GetName();
        }

        string lvTX = "等级 " + GameDataSave.GetLevel(roleType, roleI).ToString() + "/" + maxLV;

        //读取星级序列图
        int starlv = roleData.GetStarLV();
        // Clamps the tier to the last sprite, so a tier past the end of the table shows the
        // highest image instead of going out of range.
        if (starlv >= Constant.self.starLvImg.Length)
        {
            starlv = Constant.self.starLvImg.Length - 1;
        }
        if (starLvImg != null)
        {
            starLvImg.sprite = Constant.self.starLvImg[starlv];
        }
            
        //播放5-10级的动画
        SetStarLVAni(roleType, roleI, GameDataSave.GetLevel(roleType, roleI));

        // Only the first level text is shown again after hideTransform hid them all, so element 0
        // must be assigned.
        roleLvTX[0].gameObject.SetActive(true);
        roleLvTX[0].text = lvTX;

        //读取战力值
        if (GameDataSave.BeHas(roleType, roleI))
        {
            // An owned role shows its power at its current level. A role that is not owned shows
            // its power at its max level.
            nextfightnum = RoleDataConfig.self.getRoleFight(roleType, roleI, GameDataSave.GetLevel(roleType, roleI));
        }
        else
        {
            nextfightnum = RoleDataConfig.self.getRoleFight(roleType, roleI, maxLV);
        }

        // The marker appears only when the target is above the value now shown. An equal or lower
        // target hides it.
        if (nextfightnum > lastfightnum)
        {
            //增加的特效显示
            showfightani = true;
            if(fightUpAni != null)
            {
                fightUpAni.gameObject.SetActive(true);
            }
        }
        else
        {
            showfightani = false;
            //UI代码的 增加表达式显示 增加值显示
            if (fightUpAni != null)
            {
                fightUpAni.gameObject.SetActive(false);
            }
        }


        //播放战力值条
        disfightnum = (nextfightnum - lastfightnum) / 50;
        // A running bounce is killed and the scale is reset to 1, so a new count never starts from
        // a mid-bounce size.
        if (tweenfightani != null)
        {
            tweenfightani.Kill();
            tweenfightani = null;
        }
        if (fightNum != null)
        {
            fightNum.transform.localScale = new Vector3(1, 1, 1);
        }

        //播放心跳效果
        if (fightLineAni != null)
        {
            fightLineAni.gameObject.SetActive(true);
            // The line effect is shown and then hidden again after half a second.
            StartCoroutine(showFightLineAni());
        }
    }
    IEnumerator showFightLineAni()
    {
        yield return new WaitForSeconds(0.5f);
        fightLineAni.gameObject.SetActive(false);
    }
    private void hideTransform()
    {
        for (int i = 0; i < roleLvTX.Length; i++)
        {
            if (roleLvTX[i])
            {
                roleLvTX[i].gameObject.SetActive(false);
            }
        }
    }

    private void showFightAni()
    {
        // Idle once the shown value equals the target.
        if (lastfightnum != nextfightnum)
        {
            lastfightnum += disfightnum;
            // Snaps to the target when less than one step remains or the step is zero. Trace for
            // 1000 to 1249 with step 4: after 62 frames the value is 1248, 1 is less than 4, so it
            // snaps to 1249.
            if (Mathf.Abs(nextfightnum - lastfightnum) < Mathf.Abs(disfightnum) || disfightnum == 0)
            {
                lastfightnum = nextfightnum;
                if (showfightani && fightNum != null)
                {
                    // Bounce 1.2, 1, 1.1, 1, each stage lasting 0.2 s. Every stage is stored in
                    // tweenfightani so showSort can kill it.
                    tweenfightani = fightNum.transform.DOScale(1.2f, 0.2f).OnComplete(() =>
                        {
                            tweenfightani = fightNum.transform.DOScale(1f, 0.2f).OnComplete(() =>
                                {
                                    tweenfightani = fightNum.transform.DOScale(1.1f, 0.2f).OnComplete(() =>
                                    {
                                        tweenfightani = fightNum.transform.DOScale(1f, 0.2f).OnComplete(() =>
                                        {
                                        });
                                    });
                                });
                        });
                
                }
            }
            if (fightNum != null)
            {
                fightNum.setNumber(lastfightnum);
            }
        }
    }
}
