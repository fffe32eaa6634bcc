/*
 * Starts a list of DoUIAni effects one after another, each after its own delay. SetDoAni starts a
 * real-time clock. Each Update adds the time elapsed and calls DoAni once on every entry whose
 * showTime has passed. BeDoAniOver turns true once every entry has been started, not when their
 * tweens have finished. SetInit resets the entries and the clock, and OnDisable also clears the
 * latch that blocks a second SetDoAni.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DoUIAniMgr : MonoBehaviour {

    [Serializable]
    public class UIAni
    {
        /// <summary>
        /// Seconds of real time after SetDoAni before this entry starts; 0 starts it on the first
        /// Update.
        /// </summary>
        public float showTime;
        public DoUIAni doUiAni;
        /// <summary>
        /// Not serialized, so entries begin not-yet-started after loading.
        /// </summary>
        [NonSerialized]
        public bool beShow;
    }
    public List<UIAni> uiAniList;

    /// <summary>
    /// Latch that makes repeated SetDoAni calls no-ops; only OnDisable clears it, SetInit does not.
    /// </summary>
    private bool beSetDoAni;
    private bool beDoAni;
    private bool beDoAniOver;
    private float doAniTM;
    private float delayTime;

    void OnDisable()
    {
        beSetDoAni = false;
        doAniTM = 0;
        beDoAni = false;
        beDoAniOver = false;
    }

    public void SetInit(bool end)
    {
        doAniTM = 0;
        beDoAni = false;
        for (int i = 0; i < uiAniList.Count; i++)
        {
            uiAniList[i].doUiAni.SetInit(end);
            uiAniList[i].beShow = false;
        }
        // end true marks the sequence finished; end false leaves it unfinished until Update has
        // started every entry.
        beDoAniOver = end;
    }

    public void SetDoAni()
    {
        if (beSetDoAni)
        {
            return;
        }
        beSetDoAni = true;
        beDoAni =true;
        // Baseline for the real-time deltas summed in Update.
        delayTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        if (!beDoAni)
        {
            return;
        }
        // realtimeSinceStartup ignores timeScale. Example: showTimes 0, 0.2 and 0.5 start the
        // first entry on the first frame, the second after 0.2 s and the third after 0.5 s, and
        // only then does beDoAniOver stay true.
        doAniTM += (Time.realtimeSinceStartup - delayTime);
        delayTime = Time.realtimeSinceStartup;
        // Assumed done and cleared by any entry still waiting; an empty list counts as done on the
        // first Update.
        beDoAniOver = true;
        for (int i = 0; i < uiAniList.Count; i++)
        {
            if (uiAniList[i].showTime <= doAniTM && !uiAniList[i].beShow)
            {
                uiAniList[i].doUiAni.DoAni();
                uiAniList[i].beShow = true;
            }
            if (!uiAniList[i].beShow)
            {
                beDoAniOver = false;
            }
        }
    }
    public bool BeDoAniOver()
    {
        return beDoAniOver;
    }
}
