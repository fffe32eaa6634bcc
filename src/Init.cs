/*
 * Runs the startup sequence. On the first launch, or when ShowAniAgain is set, it plays two intro
 * animations one after another. It then shows a progress bar that fills by a fixed step each frame
 * and starts an asynchronous load of the UIScene scene near the end. Start picks the starting
 * LoadState and records in PlayerPrefs that the intro has been seen. Update drives LoadAni, a
 * per-frame state machine held as an int, which also moves a particle along the bar to match the
 * fill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Stages of the startup sequence, stored in Init.loadState as an int; the normal order is
/// animation1, animation1to2, animation2, load, end, and in no LoadAni does nothing except move the
/// bar particle.
/// </summary>
public enum LoadState
{
    animation1,
    animation1to2,
    animation2,
    load,
    end,
    no
}


public class Init : MonoBehaviour
{
    public Transform animation1TF;
    public Transform animation2TF;
    public Transform progress;

    public Animator animation1;
    public Animator animation2;
    [HideInInspector]
    public AnimatorStateInfo curAnimatorState;
    public Transform btnBack;

    public Image progaressIma;

    public Text ProgressText;
    public Transform particle_load;
    public Transform particle_end;
    public Transform progressparticle;

    public bool ShowAniAgain;

    /// <summary>
    /// Current LoadState as an int; Start sets either animation1 or load, and BtnBack forces load.
    /// </summary>
    private int loadState = 0;
    bool beShowAnimation;
    /// <summary>
    /// Offset from particle_load to particle_end, captured once in Start; only its x component is
    /// used to place progressparticle.
    /// </summary>
    private Vector3 disPoint;
    private Vector3 initPoint;


    private AsyncOperation SceneAsyncOperation;


    /// <summary>
    /// Bar fill in the 0..1 range shown by progaressIma; it starts at 5% and LoadAni only ever adds
    /// to it.
    /// </summary>
    private float DisplayProgress = 0.05f;

    void Start()
    {

        // Keeps this object, and with it the bar, alive when LoadGame switches to UIScene.
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);

        // A stored "1" means the intro was already shown; any other or missing value counts as not
        // shown.
        beShowAnimation = PlayerPrefs.GetString("beShowAnimation") == "1" ? true : false;
        if (!beShowAnimation || ShowAniAgain)
        {
            animation1TF.gameObject.SetActive(true);
            animation2TF.gameObject.SetActive(false);
            progress.gameObject.SetActive(false);

            beShowAnimation = true;
            // Marks the intro as seen before it plays, so the next launch goes straight to the
            // progress bar unless ShowAniAgain is set.
            PlayerPrefs.SetString("beShowAnimation", beShowAnimation ? "1" : "0");
            loadState = (int)LoadState.animation1;
        }
        else
        {
            animation1TF.gameObject.SetActive(false);
            animation2TF.gameObject.SetActive(false);
            progress.gameObject.SetActive(true);
            loadState = (int)LoadState.load;
        }

        // initPoint holds a copy of the start position, which is the baseline that
        // updateParticleLoad offsets from.
        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z);
        disPoint = particle_end.position - particle_load.position;

        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);

        progaressIma.fillAmount = DisplayProgress;
        // The text shows the fill truncated to a whole percent, e.g. 0.456 gives 45%.
        ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
    }

    void Update()
    {
        LoadAni();
    }

    void LoadAni()
    {
        switch (loadState)
        {
            case (int)LoadState.no:
                break;
            case (int)LoadState.animation1:
                {
                    // This state lasts a single frame: it shows only the first animation and moves
                    // straight on to polling it.
                    animation1TF.gameObject.SetActive(true);
                    animation2TF.gameObject.SetActive(false);
                    progress.gameObject.SetActive(false);
                    loadState = (int)LoadState.animation1to2;
                }
                break;
            case (int)LoadState.animation1to2:
                {
                    // When layer 0's normalizedTime reaches 1, the current state has played
                    // through once, and the second animation replaces the first.
                    curAnimatorState = animation1.GetCurrentAnimatorStateInfo(0);
                    if (curAnimatorState.normalizedTime >= 1.0f)//1.0f 表示动画的长度为1
                    {
                        loadState = (int)LoadState.animation2;
                        animation1TF.gameObject.SetActive(false);
                        animation2TF.gameObject.SetActive(true);
                        progress.gameObject.SetActive(false);
                    }
                }
                break;
            case (int)LoadState.animation2:
                {
                    curAnimatorState = animation2.GetCurrentAnimatorStateInfo(0);
                    if (curAnimatorState.normalizedTime >= 1.0f)//1.0f 表示动画的长度为1
                    {
                        loadState = (int)LoadState.load;
                        animation1TF.gameObject.SetActive(false);
                        animation2TF.gameObject.SetActive(false);
                        progress.gameObject.SetActive(true);
                    }
                }
                break;
            case (int)LoadState.load:
                animation1TF.gameObject.SetActive(false);
                animation2TF.gameObject.SetActive(false);
                progress.gameObject.SetActive(true);
                // Hides the back button so the skip cannot be pressed once loading begins; the
                // next frame runs the end state.
                btnBack.gameObject.SetActive(false);
                loadState = (int)LoadState.end;
                break;
            case (int)LoadState.end:
                // Worked path: from 0.05 the fill grows by 0.01 per frame until it passes 0.97.
                // The frame that finds it in the (0.97, 0.98] band starts LoadGame and steps once
                // more. After that it no longer grows, so the bar holds near 99% while the scene
                // loads.
                if (DisplayProgress <= 0.97f)
                {
                    DisplayProgress += 0.01f;
                }
                else if (DisplayProgress <= 0.98f)
                {
                    StartCoroutine(LoadGame());
                    DisplayProgress += 0.01f;
                }
                else if (DisplayProgress <= 0.99f)
                {
                    if (SceneAsyncOperation != null)
                    {
                        if (!SceneAsyncOperation.isDone)
                        {
                        }
                    }
                }


                progaressIma.fillAmount = DisplayProgress;
                ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
                break;
        }
        // Runs in every state, including no, so the particle always follows the current fill.
        updateParticleLoad();
    }
    /// <summary>
    /// Stores the operation in SceneAsyncOperation, where LoadAni can inspect it, then waits for
    /// the operation to finish.
    /// </summary>
    IEnumerator LoadGame()
    {
        SceneAsyncOperation = Application.LoadLevelAsync("UIScene");
        yield return SceneAsyncOperation;
    }


    IEnumerator InitGame()
    {
        float DisplayProgress = 0;
        float ToProgress = 0;

        yield return new WaitForEndOfFrame();

        SceneAsyncOperation = Application.LoadLevelAsync("UIScene");
        while (SceneAsyncOperation.isDone)
        {
            ToProgress = SceneAsyncOperation.progress;
            while (DisplayProgress < ToProgress)
            {
                DisplayProgress += 0.01f;
                progaressIma.fillAmount = DisplayProgress;
                ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
                yield return null;
            }
        }
        ToProgress = 1.0f;
        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += 0.01f;
            progaressIma.fillAmount = DisplayProgress;
            ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
            yield return null;
        }
        gameObject.SetActive(false);
        yield return null;
    }
    /// <summary>
    /// Skip hook: jumping to load drops any remaining intro animation; if pressed during end, it
    /// reruns load and end without resetting DisplayProgress.
    /// </summary>
    public void BtnBack()
    {
        loadState = (int)LoadState.load;
    }

    void updateParticleLoad()
    {
        // Only x is interpolated: fill 0.5 puts the particle halfway from particle_load to
        // particle_end along x, and it keeps its own y and z.
        progressparticle.position = new Vector3(initPoint.x + disPoint.x * progaressIma.fillAmount,
          progressparticle.position.y, progressparticle.position.z);
    }
}
