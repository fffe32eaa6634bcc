/*
 * Plays a timed boss-arrival sequence. SetShow resets every visual, selects the entry matching the
 * boss, and parents a reusable camera clone under the main camera. Each Update then advances a
 * clock while step 0 lasts: the black background fades in and out, and the eye, word and role-face
 * cues appear and hide at their configured times. Once both the eye and word cues are done, or no
 * entry matched, everything hides and the step becomes 1. When beHasBossWarnAni is false,
 * overAction is invoked once and the object deactivates.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class BossComeWarning : MonoBehaviour
{
    /// <summary>
    /// Pairs a boss with its word animation object and the Animator state name to play.
    /// </summary>
    [System.Serializable]
    public class BossWarnUIShow
    {
        public ChapterBossEnum bossEnum;
        public GameObject bossWordAni;
        public string wordAniName;//显示动画名称
    }

    /// <summary>
    /// All appear and show times below are seconds measured by curBossWarnTM from SetShow. For
    /// example, bgAppearTime 0.5, bgShowTime 2 and bgAniTime 0.3 fade in at 0.5 and start fading
    /// out after 2.5.
    /// </summary>
    [CNName("黑色透明背景", false)]
    public Image bg;
    
    [CNName("黑色透明出现时间点", false)]
    public float bgAppearTime;
    
    [CNName("黑色透明播放时间", false)]
    public float bgShowTime;
    
    [CNName("黑色透明动画时间", false)]
    public float bgAniTime;
    /*--------------分割线----------------*/

    [CNName("Boss眼睛出现时间点", false)]
    public float bossEyeAniAppearTM;
    
    [CNName("Boss眼睛展示时间", false)]
    public float bossEyeAniShowTM;//大眼睛出来一段时间后隐藏

    /*--------------分割线----------------*/

    [CNName("Boss字出现时间点", false)]
    public float bossWordAniAppearTM;
    
    [CNName("Boss字展示时间", false)]
    public float bossWordAniShowTM;//Boss字出现一段时间后隐藏


    /*--------------分割线----------------*/

    /// <summary>
    /// 面容动画播放（熊大熊二出现在视频最后几秒钟
    /// </summary>
    [CNName("角色表情出现时间点", false)]
    public float roleFaceAniAppearTM;
    
    [CNName("角色表情展示时间", false)]
    public float roleFaceAniShowTM;
    
    /*--------------分割线----------------*/

    [CNName("Boss警示牌出现时间点", false)]
    public float bossWarnAppearTime;
    
    [CNName("Boss警示牌展示时间", false)]
    public float bossWarnShowTime;
    /*--------------分割线----------------*/

    public GameObject bossEyeObj;
    public GameObject bossWordObj;
    public Animator bossWordAnimator;
    public GameObject bossWarnScene;
    public GameObject bossCamera;    //控制舞台上灯光变强

    public bool beHasBossWarnAni;//是否有降开底层平台动画 
    public AudioClip BossComeEyeAudio;
    public AudioClip BossComeWordAudio;
    public AudioClip BossComeAudio;

    public BossWarnUIShow[] bossWarnShows;
    
    /// <summary>
    /// Invoked at most once per SetShow, then cleared.
    /// </summary>
    private System.Action overAction;
    private float curBossWarnTM;
    BossWarnUIShow bossWarnShow=null;
    private bool beBgClose;
    private Color initBgColor;
    private bool beBossWarnEyeOver;
    private bool beBossWarnWordOver;
    private bool beShowRoleFace;
    /// <summary>
    /// Cloned from bossCamera on first use and reused on later shows.
    /// </summary>
    private GameObject bossWarnCamera;
    /// <summary>
    /// 0 while the sequence runs; 1 stops Update from driving it.
    /// </summary>
    private int bossWarnStep = 0;

    void Awake()
    {
        // Keeps the designed background colour as the fade-in target and the basis of the
        // transparent fade-out colour.
        initBgColor = new Color(bg.color.r, bg.color.g, bg.color.b, bg.color.a);
    }
    public void SetShow(ChapterBossEnum bossEnum,Action _overAction=null)
    {
        // Cleared first so a boss with no matching entry ends the sequence on the first Update.
        bossWarnShow = null;
        HideTransform();
        this.gameObject.SetActive(true);
        bossWarnScene.SetActive(true);       
        for (int i=0;i< bossWarnShows.Length;i++)
        {
            if (bossWarnShows[i].bossEnum == bossEnum)
            {
                bossWarnShow = bossWarnShows[i];
                break;
            }
        }
        this.overAction = _overAction;
        curBossWarnTM = 0;
        beBgClose = false;
        beBossWarnEyeOver = false;
        beBossWarnWordOver = false;
        beShowRoleFace = false;

        if (bossWarnCamera == null)
        {
            bossWarnCamera = GameObject.Instantiate(bossCamera);
        }
        bossWarnCamera.SetActive(true);
        // The parent is set with worldPositionStays false, and the local transform is then zeroed,
        // so the clone sits exactly on the main camera.
        bossWarnCamera.transform.SetParent(CameraMgr.self.thisCamera.transform, false);
        bossWarnCamera.transform.localEulerAngles = Vector3.zero;
        bossWarnCamera.transform.localPosition = Vector3.zero;
        bossWarnCamera.transform.localScale = Vector3.one;
        bossWarnStep = 0;
    }

    void Update()
    {
        // Uses scaled time, so a zero time scale freezes the sequence.
        curBossWarnTM += Time.deltaTime;
        if(bossWarnStep == 0)
        {
            UpdateShowBg();
            UpdateBossEye();
        }

    }

    void UpdateShowBg()
    {
        // After the fade-out starts, this flag stops the background from being faded in again.
        if(beBgClose)
        {
            return;
        }
        // Fires once, when the background is still inactive past its appear time. It starts from
        // alpha 0 and tweens to the stored colour.
        if (curBossWarnTM > bgAppearTime && bg.gameObject.activeSelf == false)
        {
            beBgClose = false;
            bg.gameObject.SetActive(true);
            bg.color = new Color(initBgColor.r, initBgColor.g, initBgColor.b, 0);
            bg.DOColor(initBgColor,bgAniTime);
        }
        else if(curBossWarnTM > bgAppearTime + bgShowTime && beBgClose==false)
        {
            beBgClose = true;
            // On completion the tween is killed and the background deactivated, so it ends hidden.
            bg.DOColor(new Color(initBgColor.r, initBgColor.g, initBgColor.b, 0), bgAniTime).OnComplete(() =>
            {
                bg.DOKill();
                bg.gameObject.SetActive(false);
            });
        }
    }

    void UpdateBossEye()
    {
        // End condition. It is reached immediately when no entry matched, or once both eye and
        // word phases have set their flags.
        if (bossWarnShow == null || (beBossWarnEyeOver == true && beBossWarnWordOver == true))
        {
            bossWarnScene.gameObject.SetActive(false);
            bossEyeObj.SetActive(false);
            bossWordObj.SetActive(false);
            bossWarnCamera.SetActive(false);

            bossWarnStep = 1;
            // Moves the camera clone back under this object so it no longer follows the main
            // camera.
            bossWarnCamera.transform.SetParent(transform);
            // Only when beHasBossWarnAni is false does this path call overAction and deactivate
            // the object.
            if (beHasBossWarnAni)
            {
            }
            else
            {
                if (overAction != null)
                {
                    overAction();
                    overAction = null;
                }
                this.gameObject.SetActive(false);
            }
            return;
        }
        if(beBossWarnEyeOver == false)
        {
            // Each cue checks activeSelf, so its sound and activation fire once and its hide step
            // runs once.
            if (curBossWarnTM > bossEyeAniAppearTM && bossEyeObj.activeSelf == false)
            {
                SoundEffectMgr.self.SetPlayEffectAC(BossComeEyeAudio);
                bossEyeObj.gameObject.SetActive(true);
            }
            if (curBossWarnTM > bossEyeAniAppearTM + bossEyeAniShowTM && bossEyeObj.activeSelf == true)
            {
                bossEyeObj.gameObject.SetActive(false);
                beBossWarnEyeOver = true;
            }
        }

        if(beBossWarnWordOver == false)
        {
            if (curBossWarnTM > bossWordAniAppearTM && bossWordObj.activeSelf == false)
            {
                SoundEffectMgr.self.SetPlayEffectAC(BossComeWordAudio);
                bossWordObj.SetActive(true);
                // Layer -1 with normalized time 0 restarts the named state from its beginning.
                bossWordAnimator.Play(bossWarnShow.wordAniName, -1, 0);
                bossWarnShow.bossWordAni.gameObject.SetActive(true);
            }
            if (curBossWarnTM > bossWordAniAppearTM + bossWordAniShowTM && bossWordObj.activeSelf == true)
            {
                bossWordObj.SetActive(false);
                bossWordObj.gameObject.SetActive(false);
                beBossWarnWordOver = true;
            }
        }

        if (beShowRoleFace == false)
        {
            // The role face is shown once, for roleFaceAniShowTM seconds.
            if (curBossWarnTM > roleFaceAniAppearTM)
            {
                UiMgr.self.SetPlayerFace(RoleFaceAni.FaceEnum.流汗, roleFaceAniShowTM);
                beShowRoleFace = true;
            }
        }
    }

    void HideTransform()
    {
        if (bg)
        {
            bg.gameObject.SetActive(false);
        }
        bossEyeObj.SetActive(false);
        bossWordObj.SetActive(false);
        bossWarnScene.SetActive(false);

        // Hides every boss's word animation, so only the one selected for the current boss is
        // later switched on.
        for (int i = 0; i < bossWarnShows.Length; i++)
        {
            bossWarnShows[i].bossWordAni.SetActive(false);
        }
    }

}
