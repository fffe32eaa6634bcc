/*
 * Two loading-screen components live here. LoadPrefabs, in Awake, gives each panel root a Canvas
 * sorting order and its child renderers the order just above it, adds a GraphicRaycaster where one
 * is missing, moves the panel prefabs under UiMgr's canvas hidden, and then deactivates itself.
 * PanelLoading drives a fill-image progress bar, percentage text and a particle that slides along
 * the bar. LoadScene animates the bar toward a real async scene load. SetLoadGamePool instead
 * switches Update to a frame-stepped progress that starts loading the "Data" scene partway through
 * and ends by opening the chapter selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadPrefabs : MonoBehaviour
{
    public Transform[] panelPrefabs;

    public Transform[] panelRTFs;

    void Awake()
    {
        // Panel i gets canvas order 2i and its renderers 2i+1, so panel 2 gets canvas 4 and
        // renderers 5, above its own UI but below panel 3's canvas at 6.
        for (int i = 0;i < panelRTFs.Length; i++)
        {
            // Each entry needs a Canvas component, since sortingOrder is set on it without a null
            // check.
            Canvas c = panelRTFs[i].GetComponent<Canvas>();
            
            if (panelRTFs[i].GetComponent<GraphicRaycaster>() == null)
            {
                panelRTFs[i].gameObject.AddComponent<GraphicRaycaster>();
            }

            c.sortingOrder = 2 * i;

            int matOrder = 2 * i + 1;
            // Passing true includes inactive children, so renderers that are hidden now still get
            // the right order when shown later.
            Renderer[] renders = panelRTFs[i].GetComponentsInChildren<Renderer>(true);

            for (int j = 0;j < renders.Length; j++)
            {
                renders[j].sortingOrder = matOrder;
            }

        }
        loadPanelPrefabs();

        gameObject.SetActive(false);
    }

    void loadPanelPrefabs ()
    {
        for(int i = 0;i < panelPrefabs.Length;i ++)
        {
            // Passing false for worldPositionStays keeps each prefab's local layout relative to
            // the UI canvas.
            panelPrefabs[i].SetParent(UiMgr.self.uiCanvas.transform, false);
            panelPrefabs[i].gameObject.SetActive(false);
        }
    }

}

public class PanelLoading : MonoBehaviour
{
    public static PanelLoading Self;

    public Image progressImg;
    public Text progressNum;

    public Transform particle_load;
    public Transform particle_end;

    /// <summary>
    /// Offset from the start particle to the end particle, set in Start; updateParticleLoad moves
    /// the particle along x by this offset times the bar's fill.
    /// </summary>
    Vector3 disPoint;
    Vector3 initPoint;

    bool beLoadGamePool = false;

    /// <summary>
    /// Progress value stepped by 0.01 each frame in pool-loading mode.
    /// </summary>
    float loadprogress;
    AsyncOperation SceneAsyncOperation_loadpool;

    private void Awake()
    {
        Self = this;
    }
    private void OnEnable()
    {
        progressImg.fillAmount = 0;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
    }
    // Use this for initialization
    void Start()
    {
        // Copied once in Start because particle_load itself moves afterwards.
        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z);
        disPoint = particle_end.position - particle_load.position;
    }

    // Update is called once per frame
    void Update()
    {
        
        updateParticleLoad();

        if (beLoadGamePool)
        {
            LoadGameObjectPool();
        }
        else
        {
            LoadLevel();
        }
    }

    public void openPanel()
    {
        gameObject.SetActive(true);
        progressImg.fillAmount = 0;
        progressNum.text = "0%";
        gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    public IEnumerator LoadScene(string sceneStr)
    {
        beLoadGamePool = false;
        yield return StartCoroutine(StartLoadScene(sceneStr));
    }
    public IEnumerator StartLoadScene(string sceneStr)
    {
        float DisplayProgress = 0;
        float ToProgress = 0;
        yield return new WaitForEndOfFrame();
        AsyncOperation SceneAsyncOperation = new AsyncOperation();
        SceneAsyncOperation = Application.LoadLevelAsync(sceneStr);
        while (!SceneAsyncOperation.isDone)
        {
            ToProgress = SceneAsyncOperation.progress;
            // The displayed value climbs 0.01 per frame toward the operation's progress, so a jump
            // from 0.2 to 0.5 is drawn over about 30 frames rather than at once.
            while (DisplayProgress < ToProgress)
            {
                DisplayProgress += 0.01f;
                progressImg.fillAmount = DisplayProgress;
                progressNum.text = ((int)(progressImg.fillAmount * 100.0f)).ToString() + "%";
                yield return null;
            }
            yield return null;
        }

        // Once the load reports done, the bar finishes from wherever it stopped at 0.02 per frame.
        ToProgress = 1;
        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += 0.02f;
            progressImg.fillAmount = DisplayProgress;
            progressNum.text = ((int)(progressImg.fillAmount * 100.0f)).ToString() + "%";
            yield return null;
        }

        // Loading "Clear" triggers a second async load of "PanelCarport" before the panel closes.
        if (sceneStr == "Clear")
        {
            AsyncOperation loadPanelCarportInfo = new AsyncOperation();
            loadPanelCarportInfo = Application.LoadLevelAsync("PanelCarport");
            while (!loadPanelCarportInfo.isDone)
            {
                yield return null;
            }
        }

        // Closing also stops the looping sound and restores its volume to 1.
        exitPanel();
        SoundEffectMgr.self.SetLoopAudioStop();
        SoundEffectMgr.self.loopaudio.volume = 1;
    }

    void LoadLevel()
    {
        if (!beLoadGamePool)
        {
            return;
        }
        if (loadprogress <= 0.1f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.11f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.12f)
        {
            loadprogress += 0.01f;
            StartCoroutine(StartLoadPool());
        }
        else if (loadprogress <= 0.95f)
        {
            loadprogress += 0.01f;
            if (SceneAsyncOperation_loadpool != null)
            {
                if (!SceneAsyncOperation_loadpool.isDone)
                {
                    if (loadprogress > 0.95f)
                    {
                        loadprogress = 0.95f;
                    }
                }
            }
            
        }
        else if (loadprogress <= 1f)
        {
            loadprogress += 0.01f;
            if (loadprogress >= 1f)
            {
                exitPanel();
            }
        }

        progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100.0f)).ToString() + "%";
    }

    void updateParticleLoad()
    {
        // Only x follows progress; y and z keep their current values. A fill of 0.5 places the
        // particle halfway between the start and end points.
        particle_load.position = new Vector3(initPoint.x + disPoint.x * progressImg.fillAmount, particle_load.position.y, particle_load.position.z);
    }

    /// <summary>
    /// Entry point for pool loading: progress restarts at 0 and activating the panel lets Update
    /// run LoadGameObjectPool every frame.
    /// </summary>
    public void SetLoadGamePool()
    {
        beLoadGamePool = true;
        loadprogress = 0f;
        gameObject.SetActive(true);
    }

    void LoadGameObjectPool()
    {
        if (!beLoadGamePool)
        {
            return;
        }
        // The frame on which progress lies between 0.11 and 0.12 starts StartLoadPool; earlier
        // frames only advance the bar.
        if (loadprogress <= 0.1f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.11f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.12f)
        {
            loadprogress += 0.01f;
            StartCoroutine(StartLoadPool());
        }
        else if (loadprogress <= 0.95f)
        {
            loadprogress += 0.01f;
            // While the Data load exists and is not done, progress is held at 0.95. Once the load
            // is done, or before the operation exists, the bar keeps climbing.
            if (SceneAsyncOperation_loadpool != null)
            {
                if (!SceneAsyncOperation_loadpool.isDone)
                {
                    if (loadprogress > 0.95f)
                    {
                        loadprogress = 0.95f;
                    }
                }
            }

        }
        else if (loadprogress <= 1f)
        {
            loadprogress += 0.01f;
            if (loadprogress >= 1f)
            {
                // At 1.0 the pool mode ends, the panel hides, the Pool on the object named
                // "ObjectPool" is stored in Data.self.objectPool, and the chapter selection opens.
                beLoadGamePool = false;
                gameObject.SetActive(false);
                Data.self.objectPool = GameObject.Find("ObjectPool").GetComponent<Pool>();
                PanelSelectChapter.OpenPanel();
            }
        }

        progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100.0f)).ToString() + "%";
    }

    /// <summary>
    /// The operation is stored so that LoadGameObjectPool can hold the bar at 0.95 until the load
    /// is done.
    /// </summary>
    public IEnumerator StartLoadPool()
    {
        yield return new WaitForEndOfFrame();
        SceneAsyncOperation_loadpool = new AsyncOperation();
        SceneAsyncOperation_loadpool = Application.LoadLevelAsync("Data");
    }
}
