/*
 * Shows a fill bar and a percentage label, resets both to zero when enabled, and hides the whole
 * bar whenever the current player is not the last player slot.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TransformBar : MonoBehaviour {

    public Image transformIMG;

    public Text transformNun;

    public GameObject transformAni;

    private bool beAni;

    private float aniTM;

    private float lastamount;

    void OnEnable ()
    {
        if (transformIMG)
        {
            transformIMG.fillAmount = 0;
        }
        if (transformNun)
        {
            transformNun.text = "0%";
        }
        // -1 differs from any amount Update computes, so the first frame writes the bar once.
        lastamount = -1;
        beAni = false;
        if (transformAni)
        {
            transformAni.SetActive(false);
        }
        aniTM = 0f;
    }

    public void SetTransformBar()
    {
        gameObject.SetActive(false);
    }

    private void Update()
    {
        // Only player index Data.MaxPlayer - 1 keeps this bar visible; with four players, that is
        // index 3.
        if (Data.self.curPlayerI != Data.MaxPlayer - 1)
        {
            gameObject.SetActive(false);
        }
        if (beAni)
        {
            aniTM += Tool.deltaTime;
            // Once the animation flag is set, the bar closes itself after 1.5 seconds of
            // accumulated Tool.deltaTime.
            if (aniTM > 1.5f)
            {
                if (transformAni)
                {
                    transformAni.SetActive(false);
                }
                gameObject.SetActive(false);
            }
        }
        else
        {
            float amount = 0;
            if (amount > 1f)
            {
                amount = 1;
            }
            if (lastamount != amount)
            {
                lastamount = amount;
            }
            else
            {
                return;
            }
            if (transformIMG)
            {
                // The fill is scaled to 95 percent, so an amount of 1 fills 0.95 of the image
                // while the label reads 100%.
                transformIMG.fillAmount = amount * 0.95f;
            }
            if (transformNun)
            {
                transformNun.text = (int)(amount * 100) + "%";
            }
        }
    }

}
