/*
 * Controls the rider figure that sits on the stage-two robot boss and plays its defeat sequences.
 * BossRobot_Stage2 finds it as a child, makes it angry when the boss is killed, and calls
 * SetHuiTaiLangGetOutOf, which reparents the rider onto the boss and records which ending to use.
 * SetHuiTaiLangAlway then branches on that choice: either a fly-off that turns into a spawned
 * star, or a lift toward the screen that SetSlideDown finishes by dropping it away. Both endings
 * set beDeadAniOver and hide the object, and OnEnable restores the parent, pose and flag for
 * reuse.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 灰太狼
/// </summary>
public class BossHTL : MonoBehaviour
{
    public Animator myAnimator;
    [CNName("跳落地面距离boss位置偏移")]
    public Vector3 getOutDownOffestPos;
    [CNName("贴屏下落时间")]
    public float slideDownTime = 2f;
    [CNName("贴屏时间")]
    public float slideDelayTime = 1f;
    [CNName("变成星星时间")]
    public float changeStarTime;
    [CNName("变成星星位置偏移")]
    public Vector3 changeStarOffestPos;
    [CNName("贴屏位置偏移")]
    public Vector3 slideUpOffestPos;
    [CNName("贴屏音效")]
    public AudioClip slideSceneAC;
    [CNName("玻璃碎裂音效")]
    public AudioClip slideDestroyAC;
    public Transform startAniPos;
    public GameObject starAniObj;
    [CNName("打到远处音效")]
    public AudioClip outAlwayAC;
    [CNName("变成星星音效")]
    public AudioClip beStarAC;
    public GameObject[] objMetarils;
    [System.NonSerialized]
    public Transform myTF;
    /// <summary>
    /// Parent captured in Awake, because SetHuiTaiLangGetOutOf moves the rider under the boss and
    /// OnEnable must move it back.
    /// </summary>
    Transform thisParent;
    BossRobot_Stage2 boss;
    [System.NonSerialized]
    public bool beDeadAniOver;
    /// <summary>
    /// Set by SetHuiTaiLangGetOutOf and read by SetHuiTaiLangAlway to pick the star ending (true)
    /// or the slide ending (false).
    /// </summary>
    bool beAway;

    void Awake()
    {
        myTF = transform;
        thisParent = myTF.parent;
        boss = GetComponentInParent<BossRobot_Stage2>();
    }

    void OnEnable()
    {
        // The star ending turns the animator object off, so it has to be turned back on here.
        myAnimator.gameObject.SetActive(true);
        myTF.SetParent(thisParent);
        myTF.localPosition = Vector3.zero;
        myTF.localEulerAngles = Vector3.zero;
        myTF.localScale = Vector3.one;
        // Cleared so a reused instance does not report a finished death animation straight away.
        beDeadAniOver = false;
    }

    public void SetPlay(string aniN)
    {
        myAnimator.Play(aniN, -1, 0f);
    }

    /// <summary>
    /// The pieces take the requested state at once, but 0.2 s later every piece is switched back on
    /// whatever was passed, so SetBodyShow(false) only blinks the body off briefly.
    /// </summary>
    public void SetBodyShow(bool show)
    {
        for (int i = 0; i < objMetarils.Length; i++)
            objMetarils[i].SetActive(show);
        Tool.SetCoroutine(this, delegate
        {
            for (int i = 0; i < objMetarils.Length; i++)
                objMetarils[i].SetActive(true);
        }, 0.2f);
    }

    public void SetHuiTaiLangGetOutOf(bool _beAway)
    {
        UiMgr.self.uiCanvas_UP.SetShow(true);
        UiMgr.self.getBossRobotDialog.SetShow(0, transform, boss.rushCamera.GetComponent<Camera>());
        beAway = _beAway;
        // Parenting under the boss makes the later local tweens in SetHuiTaiLangAlway and
        // SetSlideDown relative to the boss.
        myTF.SetParent(boss.myTF);
        myAnimator.Play("GetOutOf");
        // All three tweens share the 0.5 s duration and delay, so the rider lands at the offset,
        // upright and at half scale, together; the delay is 0.8 s for the slide ending and none
        // for the star ending.
        myTF.DOMove(boss.myTF.position + getOutDownOffestPos, 0.5f).SetDelay(!beAway ? 0.8f : 0f);
        myTF.DOLocalRotate(Vector3.zero, 0.5f, RotateMode.Fast).SetDelay(!beAway ? 0.8f : 0f);
        myTF.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.5f).SetDelay(!beAway ? 0.8f : 0f);
    }

    public void SetHuiTaiLangAlway()
    {
        if (beAway)
        {
            SoundEffectMgr.self.SetPlayEffectAC(outAlwayAC);
            UiMgr.self.getBossRobotDialog.SetShow(3, transform, boss.rushCamera.GetComponent<Camera>());
            SetPlay("Dead");
            // Star ending: drift by changeStarOffestPos over changeStarTime, then hide the model,
            // spawn the star effect at startAniPos if one is set, play the sound, and 1.5 s later
            // flag completion and disable.
            myTF.DOLocalMove(myTF.localPosition + changeStarOffestPos, changeStarTime).OnComplete(delegate
            {
                myAnimator.gameObject.SetActive(false);
                if (starAniObj)
                {
                    Data.self.objectPool.SetSpawn(starAniObj, startAniPos.position);
                }
                SoundEffectMgr.self.SetPlayEffectAC(beStarAC);
                Tool.SetCoroutine(this, delegate
                {
                    beDeadAniOver = true;
                    gameObject.SetActive(false);
                }, 1.5f);
            });
        }
        else
        {
            // Slide ending: only lifts the rider by slideUpOffestPos in world space; completion is
            // left to SetSlideDown.
            SetPlay("Dead0");
            myTF.DOMove(myTF.position + slideUpOffestPos, 0.5f);
        }
    }

    /// <summary>
    /// The sound plays 1 s after the call, and the drop waits slideDelayTime before falling 20
    /// units over slideDownTime with a slow-starting InQuart ease. With the defaults 1 and 2 the
    /// rider is gone and beDeadAniOver is set 3 s after the call.
    /// </summary>
    public void SetSlideDown()
    {
        Tool.SetCoroutine(this, delegate
        {
            SoundEffectMgr.self.SetPlayEffectAC(slideSceneAC);
        }, 1f);
        myTF.DOLocalMove(myTF.localPosition + new Vector3(0, -20f, 0), slideDownTime).OnComplete(delegate
        {
            myTF.gameObject.SetActive(false);
            beDeadAniOver = true;
        }).SetDelay(slideDelayTime).SetEase(Ease.InQuart);
    }
}
