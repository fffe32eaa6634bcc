/*
 * Controls the second rider figure of the stage-two boss. It enters by dropping from an offset
 * onto its parent's plane, then either runs to the first rider and attacks, or turns and runs off
 * along +Z before disabling itself. OnEnable puts it back under its original parent and resets its
 * pose and scale.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 红太狼
/// </summary>
public class BossHongTL : MonoBehaviour
{
    public Animator myAnimator;
    [CNName("跳落地面距离boss位置偏移")]
    public Vector3 downOffestPos;
    [CNName("距离灰太狼")]
    public float disHuiTaiLang;
    [CNName("跑向灰太狼时间")]
    public float moveToHTLTime;
    [CNName("出场音效")]
    public AudioClip comeAC;
    [CNName("离开音效")]
    public AudioClip moveBackAC;
    [System.NonSerialized]
    public Transform myTF;
    Transform thisParent;
    BossRobot_Stage2 boss;
    [System.NonSerialized]
    public bool beDeadAniOver;

    void Awake()
    {
        myTF = transform;
        thisParent = myTF.parent;
        boss = GetComponentInParent<BossRobot_Stage2>();
    }

    void OnEnable()
    {
        myTF.SetParent(thisParent);
        myTF.localPosition = Vector3.zero;
        myTF.localEulerAngles = Vector3.zero;
        // Resetting the scale undoes the mirrored scale that the run-back branch of SetMove
        // applies.
        myTF.localScale = Vector3.one;
        beDeadAniOver = false;
    }

    public void SetPlay(string aniN)
    {
        myAnimator.Play(aniN, -1, 0f);
    }

    public void SetEnter()
    {
        gameObject.SetActive(true);
        // The offset is added in world space, and the local Y is then tweened to 0, so the figure
        // falls from the offset onto its parent's plane in 0.5 s.
        myTF.position += downOffestPos;
        myTF.DOLocalMove(new Vector3(myTF.localPosition.x, 0, myTF.localPosition.z), 0.5f);
        myAnimator.Play("Enter");
    }

    public void SetMove(bool back)
    {
        myAnimator.Play("Move");
        if (!back)
        {
            SoundEffectMgr.self.SetPlayEffectAC(comeAC);
            UiMgr.self.getBossRobotDialog.SetShow(1, myAnimator.transform, boss.rushCamera.GetComponent<Camera>());
            // The target is the first rider's world position shifted by disHuiTaiLang along world
            // Z; on arrival the Attack animation starts.
            myTF.DOMove(boss.bossHTL.transform.position + new Vector3(0, 0, disHuiTaiLang), moveToHTLTime).OnComplete(delegate
            {
                myAnimator.Play("Attack");
            });
        }
        else
        {
            SoundEffectMgr.self.SetPlayEffectAC(moveBackAC);
            // Faces world forward and mirrors X, then runs 50 units along +Z in 1 s and
            // deactivates.
            myTF.rotation = Quaternion.LookRotation(Vector3.forward);
            myTF.localScale = new Vector3(-1, 1, 1);
            myTF.DOMove(myTF.position + new Vector3(0,0, 50), 1f).OnComplete(delegate
            {
                gameObject.SetActive(false);
            });
        }
    }
}
