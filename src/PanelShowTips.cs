/*
 * Runs a layer of pooled pop-up effects: queued word tips and role level-up animations, each
 * spawned from Data.self.uiPool under this transform at rectTrans's position. Word tips wait in a
 * queue, and Update releases them one at a time at least showWordCD apart, while level-up
 * animations spawn at once. Each spawned object stays in specialAniList until its own end
 * callback, a hidden parent, or HideAll recycles it, and the layer deactivates itself whenever
 * that list is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PanelShowTips : MonoBehaviour
{
    public RectTransform rectTrans;
    public GameObject showRoleUpLvAni;
    public GameObject showWordTips;
    /// <summary>
    /// Live spawned effects; when this is empty checkRoleUpLvAni hides the layer.
    /// </summary>
    private List<GameObject> specialAniList = new List<GameObject> { };

    public float showWordCD = .2f;
    /// <summary>
    /// Earliest Tool.time for the next tip; with the 0.2 default, tips queued together appear 0.2
    /// apart.
    /// </summary>
    private float showWordTm;
    private List<string> words = new List<string>();

    private void Update()
    {
        // Releases at most one queued word per frame, oldest first.
        if (words.Count > 0 && Tool.time >= showWordTm)
        {
            showWordTm = showWordCD + Tool.time;
            SpawnWordTips(words[0]);
            words.RemoveAt(0);
        }
        checkRoleUpLvAni();
    }

    private void OnDisable()
    {
        // Disabling the layer drops pending words and resets the timer.
        showWordTm = 0;
        words.Clear();
    }

    /// <summary>
    /// 显示角色提升特效
    /// </summary>
    public void ShowRoleUpLvAni(bool level)
    {
        // The end callback removes the effect from the list and returns it to the pool.
        GameObject ani = Data.self.uiPool.SetSpawn(showRoleUpLvAni, Vector3.zero, Quaternion.identity, transform, true);
        ani.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rectTrans.anchoredPosition3D.x, rectTrans.anchoredPosition3D.y, 0);
        specialAniList.Add(ani);
        // Reactivates the layer in case checkRoleUpLvAni has hidden it.
        gameObject.SetActive(true);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Ani);
        ani.GetComponent<ShowTips>().showRoleUpLv(level, () => {
            specialAniList.Remove(ani);
            Pool.SetRecycleOrDestroy(ani);
        });
    }

    public void ShowWordTips(string word)
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
        words.Add(word);
    }

    private void SpawnWordTips(string word)
    {
        GameObject go = Data.self.uiPool.SetSpawn(showWordTips, Vector3.zero, Quaternion.identity, transform, true);
        go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rectTrans.anchoredPosition3D.x, rectTrans.anchoredPosition3D.y, 0);
        specialAniList.Add(go);
        gameObject.SetActive(true);
        go.GetComponent<ShowWordTips>().ShowWordTip(word, () => {
            specialAniList.Remove(go);
            Pool.SetRecycleOrDestroy(go);
        });
    }


    void checkRoleUpLvAni()
    {
        // Walks backwards so removals do not shift entries still to be visited, recycling any
        // effect whose parent is inactive.
        for (int i = specialAniList.Count - 1; i >= 0; i--)
        {
            GameObject go = specialAniList[i];
            if (!go.transform.parent.gameObject.activeSelf)
            {
                specialAniList.Remove(go);
                Pool.SetRecycleOrDestroy(go);
            }
        }

        if (specialAniList.Count <= 0)
        {
            gameObject.SetActive(false);
        }
    }

    public void HideAll()
    {
        // Recycles every live effect; the list is empty afterwards, so the layer is hidden.
        for (int i = specialAniList.Count - 1; i >= 0; i--)
        {
            GameObject go = specialAniList[i];
            specialAniList.Remove(go);
            Pool.SetRecycleOrDestroy(go);
        }

        if (specialAniList.Count <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
