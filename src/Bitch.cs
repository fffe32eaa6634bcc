/*
 * Computes a resolution that keeps the 960x540 design area fully visible at the monitor's aspect
 * ratio and applies it fullscreen, from Start and again whenever the app resumes from pause.
 */
using UnityEngine;

public class Bitch : MonoBehaviour
{
    private int scaleWidth = 0;
    private int scaleHeight = 0;

    void Start()
    {
        setDesignContentScale();
    }

    // Set scale according to currentResolution,
    // let the DesignContent be completely displayed.
    public void setDesignContentScale()
    {
        // Once a size has been stored in the fields, later calls skip this block and reapply the
        // stored size.
        if ((scaleWidth == 0) && (scaleHeight == 0))
        {
            Resolution rl = Screen.currentResolution;
            int cur_w = rl.width;
            int cur_h = Screen.currentResolution.height;
            int init_w = 960;
            int init_h = 540;

            float standard_d = (float)init_w / (float)init_h;
            float standard_c = (float)cur_w / (float)cur_h;
            {
                // The design width grows for wider screens or the height grows for narrower ones;
                // e.g. 2560x1080 gives 2.37, so init_w becomes floor(540*2.37)=1280.
                if (standard_d < standard_c)
                    init_w = Mathf.FloorToInt(init_h * standard_c);
                else if (standard_d > standard_c)
                    init_h = Mathf.FloorToInt(init_w / standard_c);
            }

            float ratio = (float)init_w / (float)cur_w;
            // A size is stored only when it is smaller than the current width; otherwise nothing
            // is set and no resolution change happens.
            if (ratio < 1.0f)
            {
                scaleWidth = init_w;
                scaleHeight = init_h;

            }
        }

        if ((scaleWidth > 0) && (scaleHeight > 0))
        {
            if (scaleWidth % 2 == 0)
                scaleWidth += 1;
            else
                scaleWidth -= 1;
            Debug.Log(scaleWidth + "+++++++++++" + scaleHeight);
            Screen.SetResolution(scaleWidth, scaleHeight, true);
        }

    }

    // Process the Pause event
    private void OnApplicationPause(bool paused)
    {
        if (paused) // paused
        {
        }
        else // resume
        {
            setDesignContentScale(); // reset
        }
    }

}
