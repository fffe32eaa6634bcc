/*
 * Reference-counts requests to show its GameObject. Each SetShow(true) adds one and activates the
 * object. It hides only when SetShow(false) calls bring the count to zero or below, where the
 * count is clamped back to 0.
 */
using UnityEngine;

public class ControlShowNum : MonoBehaviour
{

    private int showNum = 0;
    public void SetInit()
    {
        showNum = 0;
        gameObject.SetActive(false);
    }

    public void SetShow(bool show)
    {
        if (show)
        {
            showNum++;
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            showNum--;
            if (showNum <= 0)
            {
                showNum = 0;
                if (gameObject.activeSelf)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
