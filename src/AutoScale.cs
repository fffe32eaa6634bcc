/*
 * Chooses the CanvasScaler match mode on Awake by comparing the screen aspect with a 960x540
 * layout: screens narrower than that ratio match width, all others match height.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoScale : MonoBehaviour
{
    void Awake()
    {
        float width = 960f;
        float height = 540f;
        float screenWidth = 0;
        float screenHeight = 0;
        float scale = 0;
        screenWidth = Screen.width;
        screenHeight = Screen.height;

        float cradScale = width / height;
        float screenScale = screenWidth / screenHeight;

        // Example: 1024x768 gives 1.333 < 1.778, so scale becomes 1.333 and width is matched;
        // 1920x1080 is equal, so scale stays 0.
        if (screenScale < cradScale)
        {
            scale = cradScale / screenScale;
        }

        CanvasScaler mCanvasScaler = transform.GetComponent<CanvasScaler>();
        if (scale == 0)
        {
            mCanvasScaler.matchWidthOrHeight = 1;
        }
        else
        {
            mCanvasScaler.matchWidthOrHeight = 0;
        }
    }
}
