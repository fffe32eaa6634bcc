/*
 * Decides which login-panel buttons to show. Awake hides all four buttons and skips any that are
 * unassigned. ShowBtnAni uses the saved seven-day login state to choose between the reward button
 * and the already-claimed button, and may hide the reward button for VIP buyers. It then starts a
 * coroutine that, after 0.25 s, shows the video button when that ad type is available, or
 * otherwise shows the VIP button if the login VIP option is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginInAni : MonoBehaviour
{
    public Transform btnReward;
    public Transform btnGetAlready;
    public Transform btnVip;
    public Transform btnVideo;
    private void Awake()
    {
        hideTransform();
    }
    public void hideTransform()
    {
        if (btnReward != null)
        {
            btnReward.gameObject.SetActive(false);
        }
        if (btnVip != null)
        {
            btnVip.gameObject.SetActive(false);
        }
        if (btnGetAlready != null)
        {
            btnGetAlready.gameObject.SetActive(false);
        }
        if(btnVideo!=null)
        {
            btnVideo.gameObject.SetActive(false);
        }

    }
    public void ShowBtnAni()
    {
        // Treated as claimed when all seven rewards are taken, or when a reward was already taken
        // today (same day-of-year and a nonzero count). For example, count 3 saved with today's
        // day-of-year shows the already-claimed button.
        if (PanelSevenLogin.saveGetLoginRewardNum >= 7 ||
            (PanelSevenLogin.saveGetLoginRewardDay == System.DateTime.Now.DayOfYear && PanelSevenLogin.saveGetLoginRewardNum != 0))
        {
            btnReward.gameObject.SetActive(false);
            btnGetAlready.gameObject.SetActive(true);
        }
        else
        {
            btnReward.gameObject.SetActive(true);
            btnGetAlready.gameObject.SetActive(false);
        }
        if(PanelVip.beBuyVip1||PanelVip.beBuyVip2)
        {
            // Only the reward button is hidden here; the already-claimed button keeps the state
            // chosen above.
            if(AldeniaManager.GetInstance.ShowLoginVIP)
            btnReward.gameObject.SetActive(false);
        }
        StartCoroutine(showBtn1());
    }

    IEnumerator showBtn1()
    {
        yield return new WaitForSeconds(0.25f);
        btnVideo.gameObject.SetActive(ADManager.instance.GetADType(PushType.TeShu));
        if (AldeniaManager.GetInstance.ShowLoginVIP && ! ADManager.instance.GetADType(PushType.TeShu))
        {
            btnVip.gameObject.SetActive(true);
        }
    }
}
