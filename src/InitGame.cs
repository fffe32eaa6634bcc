/*
 * Runs the startup loading screen as a per-frame state machine in loadState. State 0 steps through
 * the intro animators one after another. State 1 switches to the progress view for one frame.
 * State 2 advances a scripted progress bar and starts an async load of UIScene near the end. When
 * the load is done, the object fetches pools and the teach panel from the loaded scene, opens the
 * main menu and disables itself, which destroys it. The object survives the scene change through
 * DontDestroyOnLoad, so its Update can finish the handoff.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class InitGame : MonoBehaviour {
    public GameObject loadProgress;
    public GameObject loadSceneAni;
    public Animator[] sceneAniList;
    public Transform btnBack;
    public Image progaressIma;
    public Text ProgressText;
    public Transform particle_load;
    public Transform particle_end;
    public Transform progressparticle;
    /// <summary>
    /// The bar starts at 5 percent.
    /// </summary>
    float DisplayProgress = 0.05f;
    public bool ShowAniAgain;
    bool beCanClick;
    int loadState;
    int sceneAniStep;
    bool beShowAnimation;
    Vector3 disPoint;
    Vector3 initPoint;
    void Awake() {
        // Kept alive so this object can finish the handoff after UIScene replaces the current
        // scene.
        DontDestroyOnLoad(gameObject);
        beCanClick = false;
        StartCoroutine(beClickDelay());
        // AutoScale runs in Awake so isOriresolution is set before Start reads it.
        AutoScale();
    }
    void OnDisable() {
        // Disabling this object at the end of loading also destroys it.
        DestroyObject(gameObject);
    }
    AsyncOperation SceneAsyncOperation;
    void Hide() {
        for (int i = 0; i < sceneAniList.Length; i++) {
            sceneAniList[i].gameObject.SetActive(false);
        }
    }
    void Start() {
        // PlayerPrefs holds "1" once the intro has been played.
        beShowAnimation = PlayerPrefs.GetString("beShowAnimation") == "1" ? true : false;
        StepLoggerManager.Instance.SendStep((int)UserGuideStep.LoadPage);
        Hide();
        // The intro plays when it has not been seen yet or ShowAniAgain is set, and only at the
        // original aspect ratio. Otherwise it goes straight to the progress bar, and the seen flag
        // is not saved.
        if (beShowAnimation == false || ShowAniAgain) {
            if (UiMgr.self.isOriresolution) {
                loadSceneAni.SetActive(true);
                loadProgress.SetActive(false);
                beShowAnimation = true;
                PlayerPrefs.SetString("beShowAnimation", beShowAnimation ? "1" : "0");
                loadState = 0;
                sceneAniStep = 0;
                sceneAniList[sceneAniStep].gameObject.SetActive(true);
                btnBack.gameObject.SetActive(true);
            } else {
                loadSceneAni.SetActive(false);
                loadProgress.SetActive(true);
                loadState = 1;
                beUpdateLoad = false;
                btnBack.gameObject.SetActive(false);
                StartCoroutine(BeUpdateLoad());
            }
        } else {
            loadSceneAni.SetActive(false);
            loadProgress.SetActive(true);
            loadState = 1;
            beUpdateLoad = false;
            btnBack.gameObject.SetActive(false);
            StartCoroutine(BeUpdateLoad());
        }
        // The particle's x is initPoint.x plus disPoint.x times the fill. Example: start x 0 and
        // end x 400 at fill 0.5 give x 200.
        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z);
        disPoint = particle_end.position - particle_load.position;
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);
        progaressIma.fillAmount = DisplayProgress;
        // The percentage is truncated, so a fill of 0.05 shows "5%".
        ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
    }
    IEnumerator beClickDelay() {
        // BtnBack is ignored for the first two seconds.
        yield return new WaitForSeconds(2f);
        beCanClick = true;
    }
    IEnumerator BeUpdateLoad() {
        yield return new WaitForSeconds(1.5f);
        beUpdateLoad = true;
    }
    void Update() {
        LoadAni();
    }
    void LoadAni() {
        switch (loadState) {
        case 0:
            //加载动画
            AnimatorStateInfo stateInfo = sceneAniList[sceneAniStep].GetCurrentAnimatorStateInfo(0);
            // When the current intro clip finishes, it moves to the next one; after the last clip,
            // it switches to state 1.
            if (stateInfo.normalizedTime >= 1f) {
                Hide();
                sceneAniStep++;
                if (sceneAniStep < sceneAniList.Length) {
                    sceneAniList[sceneAniStep].gameObject.SetActive(true);
                } else {
                    loadState = 1;
                }
            }
            break;
        case 1:
            // State 1 lasts a single frame: it enables progress updates, swaps the views, hides
            // the skip button and moves to state 2.
            beUpdateLoad = true;
            loadSceneAni.SetActive(false);
            loadProgress.SetActive(true);
            btnBack.gameObject.SetActive(false);
            loadState = 2;
            StepLoggerManager.Instance.SendStep((int)UserGuideStep.LoadProgressPage);
            break;
        case 2:
            //加载初始化
            UpdateLoad();
            progaressIma.fillAmount = DisplayProgress;
            ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
            break;
        }
        // Runs in every state, so the particle always tracks the current fill.
        updateParticleLoad();
    }
    bool beUpdateLoad;
    bool beLoadUiScene;
    bool beStartLoadUiScene;
    bool beLoadClear;
    bool beStartLoadClear;
    void UpdateLoad() {
        if (!beUpdateLoad) {
            return;
        }
        // Both increments apply below 0.9, giving +0.03 per frame. From 0.9 up to 0.98 the bar
        // gains +0.01 per frame. Example: from 0.05 it reaches about 0.92 after 29 frames.
        if (DisplayProgress < 0.9f) {
            DisplayProgress += 0.02f;
        }
        if (DisplayProgress <= 0.98f) {
            DisplayProgress += 0.01f;
        }
        else if (DisplayProgress <= 0.99f) {
            // The scene load happens only in the narrow band above 0.98. The first pass starts it,
            // and later passes wait for it to finish.
            if (!beLoadUiScene) {
                if (!beStartLoadUiScene) {
                    StartCoroutine(LoadGame("UIScene"));
                    beStartLoadUiScene = true;
                } else {
                    // Returns every frame until the async load reports isDone.
                    if (SceneAsyncOperation != null && !SceneAsyncOperation.isDone) {
                        return;
                    }
                    beLoadUiScene = true;
                }
            }
            else if (!beLoadClear) {
                beLoadUiScene = true;
                // loadState -1 matches no case, so the state machine stops.
                loadState = -1;
                if (PanelCarport.self) {
                    PanelCarport.self.gameObject.SetActive(false);
                }
                // The rest of this block still runs after the object is disabled, because
                // destruction happens later in the frame.
                gameObject.SetActive(false);
                // These objects are looked up by name, so they must exist in the freshly loaded
                // UIScene.
                Data.self.uiPool = GameObject.Find("UiPool").GetComponent<Pool>();
                // Passing false keeps the pool's local layout under the canvas instead of its
                // world position.
                Data.self.uiPool.transform.SetParent(UiMgr.self.uiCanvas.transform, false);
                Data.self.pathPool = GameObject.Find("PathPool").GetComponent<Pool>();
                Transform tran = UiMgr.self.uiCanvas.transform.Find("PanelTeach");
                if (tran) {
                    PanelTeach.self = tran.GetComponent<PanelTeach>();
                }
                PanelMainMenu.OpenPanel();
            }
        }
    }
    IEnumerator LoadGame(string name_scene) {
        // The operation is stored so UpdateLoad can poll isDone; the coroutine only yields until
        // the load completes.
        SceneAsyncOperation = Application.LoadLevelAsync(name_scene);
        yield return SceneAsyncOperation;
    }
    #region 按键
    public void BtnBack() {
        if (!beCanClick) {
            return;
        }
        // Skips the intro by jumping to state 1 on the next frame.
        loadState = 1;
        beUpdateLoad = true;
    }
    #endregion
    void updateParticleLoad() {
        // Only x moves; y and z keep the particle's own values.
        progressparticle.position = new Vector3(initPoint.x + disPoint.x * progaressIma.fillAmount, progressparticle.position.y, progressparticle.position.z);
    }
    void AutoScale() {
        float designWidth = 960f;
        float designHeight = 540f;
        float screenWidth = 0;
        float screenHeight = 0;
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        float designRatio = designWidth / designHeight;
        float screenRatio = screenWidth / screenHeight;
        // The design ratio 960/540 is about 1.778. A 4:3 screen (1.333) is narrower, so
        // isOriresolution turns false. Wider screens leave it unchanged.
        if (screenRatio < designRatio) {
            UiMgr.self.isOriresolution = false;
        }
    }
}
