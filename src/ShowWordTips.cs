/*
 * Animates one text tip and reports its end: the tip starts 100 units below its position, rises
 * 200 over one second with a DOTween tween that ignores time scale, then fades out at 0.05 alpha
 * per frame. It waits 0.3 more, deactivates, and calls the stored callback.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowWordTips : MonoBehaviour
{
    public RectTransform thisTF;
    public Text wordTip;
    private Action endAction;
    public void ShowWordTip(string tip,Action action)
    {
        gameObject.SetActive(true);
        // Drops the tip 100 below so the 200 rise ends 100 above its starting spot.
        thisTF.anchoredPosition3D = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y - 100, thisTF.anchoredPosition3D.z);
        wordTip.text = tip;
        endAction = action;
        // Full alpha is restored because a reused pooled tip ends its last run faded to 0.
        transform.GetComponent<CanvasGroup>().alpha = 1;
        StartCoroutine(wordAni());
    }

    IEnumerator wordAni()
    {
        // SetUpdate(true) moves the tween on unscaled time, so it plays even when time scale is 0.
        thisTF.DOAnchorPos3D(thisTF.anchoredPosition3D + new Vector3(0, 200, 0), 1).SetUpdate(true);
        yield return StartCoroutine(Data.self.GameDelayTime(1f));
        transform.GetComponent<CanvasGroup>().alpha = 1;
        // At 0.05 per frame the fade takes about 20 frames.
        while (transform.GetComponent<CanvasGroup>().alpha > 0)
        {
            transform.GetComponent<CanvasGroup>().alpha -= .05f;
            yield return null;
        }
        yield return StartCoroutine(Data.self.GameDelayTime(.3f));
        thisTF.gameObject.SetActive(false);
        if (endAction != null)
            endAction();
    }
}
