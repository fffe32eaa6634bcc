/*
 * A UI manager that persists across scenes and is reached through a static self set in Awake.
 * GetPanel finds a panel by name under one of three canvases or instantiates it from
 * Resources/UI/Panel; the panels' OpenPanel methods get their instances this way. Each frame,
 * Escape runs the most recently added PanelAction unless paying, teaching, loading or beBtnDisable
 * blocks it. When nothing is pressed, it also releases the game panel's joystick and attack
 * button. On pause it silences background audio and stops a running game.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using LSDK;

public class UiMgr : MonoBehaviour
{
    public GameObject uiCanvas;
    public ControlShowNum uiCanvas_BG;
    public ControlShowNum uiCanvas_UP;
    public GameObject uiPay;

    public PanelLoading panelLoading;
    public PanelShowTips panelShowTips;
    public GameObject mapBackGround;
    public Transform mapBG;
    public GameObject roleFaceAniObj;
    public GetBossRobotDialog getBossRobotDialog;
    public GameObject uiDebuff;
    public GameObject bossHTLSlideAni;
    public SkillAudio[] playerSkillAudios;
    public AudioClip gameBgAudio;
    public AudioClip BossBgAudio;

    [System.Serializable]
    public class SkillAudio
    {
        public AudioClip[] audioClips;
    }

    public static UiMgr self;

    /// <summary>
    /// Works as a back stack: Escape invokes only the last entry, and Update never removes it.
    /// </summary>
    public List<System.Action> PanelAction = new List<System.Action>();

    public Camera UICamera;
    [System.NonSerialized]
    public bool isOriresolution = true;

    [System.Serializable]
    public class DialogueOfRole
    {
        public DialogueType speaker;
        [TextArea(1, 2)]

        public string word;
    }

    public enum NumSpriteEnum
    {
        Yellow,
        Red,
        White,
        Green,
        CoinsNum,
        RMBNum,
        LevelNum,
        LvNum,
        HurtNum,
        PowerNum,
        RMB_YellowNum,
        HeartNum,
        BossHp,
        WaveNum,
        HitNum,
        TargetNum,
        ChapterNum,
        RMB_Blue,
        DistanceNum,
        EndLessWaveNum,
        EndLessWaveNum1,
        Debuff_Green,
        Debuff_Red,
        Debuff_Pro
    }

    // GetPanel layers: 1 is uiCanvas and 2 the top canvas, which the TopPop panel shows itself.
    public enum UiType { UITYPE_UICTRL = 1 }
    public enum uiCanvasType { Pop = 1, TopPop }
    public enum UiMgrPanelLayerType { NORMAL = 1 }

    public enum DialogueType
    {
        Player,
        FollowT,
        FollowC,
        Enemy
    }
    public enum DialogueEnum
    {
        StartDia,
        EndDia,
        BossDia,
        TriggerDia
    } 

	void Awake ()
    {
        DontDestroyOnLoad(gameObject);
	    self = this;
        Transform AdViewTrans = GetPanel("InitGame");
        if(AdViewTrans != null)
        {
            if (!AdViewTrans.gameObject.activeSelf)
            {
                AdViewTrans.gameObject.SetActive(true);
            }
        }
        // Both layered canvases start hidden with a show count of zero.
        uiCanvas_BG.SetInit();
        uiCanvas_UP.SetInit();
        uiPay.SetActive(false);
	}

    void Start()
    {
        // Sound starts on or off according to Payment's music setting.
        if (Payment.GetInstance.IsOpenMusic())
        {
            SoundEffectMgr.self.SetAllSoundPlay();
        }
        else
        {
            SoundEffectMgr.self.SetAllSoundStop();
        }

        if (self.mapBackGround)
        {
            self.mapBackGround.SetActive(false);
        }
    }

	// Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !Payment.GetInstance.GetIsPaying() && !PanelTeach.bePanelActive() && !self.panelLoading.gameObject.activeSelf && !Data.self.beBtnDisable)
        {
            if (PanelAction.Count > 0)
            {
                PanelAction[PanelAction.Count - 1].Invoke();
            }
        }
        // Every frame with no touches and the left mouse button up, the game panel's joystick and
        // attack input are released.
        if (Input.touchCount <= 0 && !Input.GetMouseButton(0) && GamePanel.bePanelActive())
        {
            GamePanel.self.SetJoySticMove();
            GamePanel.self.AttackBtnUp();
        }
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.Save();
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            // Background volume changes only while sound is on, so pausing and resuming never
            // unmute a muted game.
            if (SoundEffectMgr.self.beAllSoundPlay)
            {
                SoundEffectMgr.self.SetBgAudioVolume(0);
            }
        }
        else
        {
            if (SoundEffectMgr.self.beAllSoundPlay)
            {
                SoundEffectMgr.self.SetBgAudioVolume(1f);
            }
        }
        // The game is stopped only when the game panel is active, no LLogPageManager page is on
        // top, time is still running and the game is not over.
        if (isPause && GamePanel.self && GamePanel.self.gameObject.activeSelf && LLogPageManager.Instance.TopPageId == 0 && Time.timeScale != 0f && !Data.self.isGameOver)
        {
            GamePanel.self.stopGame();
        }
    }

    public void setShadowColor(Transform _trans, bool beshadowchild = true)
    {
        Image images = _trans.GetComponent<Image>();
        if(images)
        {
            images.color = Color.gray;
        }
        if (images)
        {
            images.color = new Color(0.7f, 0.7f, 0.7f, 1f);
        }
        // Recurses through every descendant and tints each Image it finds.
        int childCount = _trans.childCount;
        for (int i = 0; i < childCount; ++i)
        {
            setShadowColor(_trans.GetChild(i), beshadowchild);
        }
    }

    public void loadGameData()
    {
        // Opens chapter selection at once if the object pool already exists. Otherwise the loading
        // panel builds the pool.
        if (Data.self.objectPool)
        {
            PanelSelectChapter.OpenPanel();
        }
        else
        {
            self.panelLoading.SetLoadGamePool();
        }
    }

    public Transform GetPanel(string panelName, int layer = 1)
    {
        // Layer 0 picks uiCanvas_BG, and any value other than 0 or 1 picks uiCanvas_UP.
        GameObject tran = layer == 1 ? uiCanvas : layer == 0? uiCanvas_BG.gameObject: uiCanvas_UP.gameObject;
        Transform panelTran = tran.transform.Find(panelName);
        if (panelTran)
        {
            return panelTran;
        }

        // A missing child is loaded from Resources/UI/Panel by the same name and parented without
        // keeping its world position. The method returns null if neither the child nor the prefab
        // exists.
        GameObject prefab = Resources.Load("UI/Panel/" + panelName) as GameObject;
        GameObject newObj = prefab ? Instantiate(prefab) : null;
        if (newObj)
        {
            newObj.transform.SetParent(tran.transform, false);
            return newObj.transform;
        }
        return null;
    }

    public static void SetSpriteCustom(Image im, Sprite sp)
    {
        if (sp == null)
        {
            // A null sprite hides the Image rather than leaving it enabled with no sprite.
            im.enabled = false;
        }
        else
        {
            im.enabled = true;
            im.sprite = sp;
        }
    }
    public void SetPlayerFace(RoleFaceAni.FaceEnum faceEnum, float showTM = 3f)
    {
        Transform myTrans = Data.self.CurPlayer.faceShowPoint;
        // For a car, the face anchors to the Player on the sheep object. If that anchor is null,
        // the face falls back to the current player's transform.
        if (Data.self.CurPlayer.curType == RoleType.T_Car)
        {
            myTrans = Data.self.CurPlayer.sheepObj.GetComponent<Player>().faceShowPoint;
        }
        RoleFaceAni.SetShow(new RoleFaceAni.FaceShowConfig(faceEnum, GamePanel.self.transform, myTrans == null ? Data.self.CurPlayer.transform : myTrans, showTM, Vector3.zero, false));
    }

    //regulate the pay of loading show
    public void SetShowPay(bool show)
    {
        // Hiding always applies. Showing is skipped when beNotShowPayloading is set.
        if (!show || !InitSet.self.beNotShowPayloading)
        {
            uiPay.SetActive(show);
        }
    }
}
