/*
 * Fills in the seven-day login board and animates a claim. OnEnable writes each reward's amount
 * and item name, highlights the current day, and switches between the first-cycle and later
 * seven-day layouts. showLogin places check marks on claimed days, shadows past days, and moves
 * the selection frames onto today's slot if it is still unclaimed. ShowGetReward plays the claim
 * effect on one slot and runs the caller's callback 1.5 s later. Slots line up by index across
 * loginsTF, daysTF, gousTF, rewardNumsTX and panelSevelLogin.rewardDatas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoginReward : MonoBehaviour
{
    public PanelSevenLogin panelSevelLogin;
    public Transform selectDayTF;
    public Transform selectDayTF1;
    public Transform selectGetTF;
    public Transform getGouTF;

    public Transform[] loginsTF;
    public Transform[] daysTF;
    public Transform[] gousTF;
    public Text[] rewardNumsTX;

    public Transform sevenDayLogin_first;
    public Transform sevenDayLogin;


    private System.Action rewardaction;

    private void OnEnable()
    {
        showRewardDatas();
    }

    void showRewardDatas()
    {
        selectGetTF.gameObject.SetActive(false);
        getGouTF.gameObject.SetActive(false);

        for (int i = 0; i < rewardNumsTX.Length; i++)
        {
            if (rewardNumsTX[i] == null) continue;
            // rewardDatas needs at least as many entries as rewardNumsTX. The amount is joined
            // directly to the item name with no space between them.
            int num = panelSevelLogin.rewardDatas[i].itemNum;
            string unit = LItemManager.Instance.GetItem((int)panelSevelLogin.rewardDatas[i].itemEnum).name;
            rewardNumsTX[i].text = num + unit;
        }

        for (int i = 0; i < daysTF.Length; i++)
        {
            if (daysTF[i] == null) continue;

            // Child 1 is the highlighted look and child 0 the normal one. A day counter of 0 or 1
            // highlights slot 0.
            if (i == PanelSevenLogin.curRewardDayNum - 1 || (i == 0 && PanelSevenLogin.curRewardDayNum == 0))
            {
                daysTF[i].GetChild(0).gameObject.SetActive(false);
                daysTF[i].GetChild(1).gameObject.SetActive(true);
            }else
            {
                daysTF[i].GetChild(0).gameObject.SetActive(true);
                daysTF[i].GetChild(1).gameObject.SetActive(false);
            }
        }
        
        sevenDayLogin.gameObject.SetActive(PanelSevenLogin.beGetFirstSevenDay ? true : false);
        sevenDayLogin_first.gameObject.SetActive(PanelSevenLogin.beGetFirstSevenDay ? false : true);
        
    }
    public void showLogin(int index)
    {
        for(int i=0;i<gousTF.Length;i++)
        {
            // Slots below index get the check mark; index 3 checks slots 0, 1 and 2 and clears the
            // rest.
            if (i < index)
            {
                gousTF[i].gameObject.SetActive(true);
            }
            else
            {
                gousTF[i].gameObject.SetActive(false);
            }
        }

        selectDayTF.gameObject.SetActive(false);
        selectDayTF1.gameObject.SetActive(false);

        for (int i=0;i<loginsTF.Length;i++)
        {
            // Days before the current one are shadowed; with curRewardDayNum 4, slots 0 to 2 are
            // shadowed and slot 3 is today.
            if (i < PanelSevenLogin.curRewardDayNum-1)
            {
                UiMgr.self.setShadowColor(loginsTF[i]);
            }
            if (i == PanelSevenLogin.curRewardDayNum-1)
            {
                // If today's reward is unclaimed, both frames move onto this slot after 0.1 s and
                // keep their own z. _index copies i so the delayed lambda reads this slot and not
                // the shared loop variable.
                if (PanelSevenLogin.saveGetLoginRewardDay != System.DateTime.Now.DayOfYear)
                {
                    var _index = i;
                    Tool.SetCoroutine(this, () =>
                    {
                        selectDayTF.gameObject.SetActive(true);
                        selectDayTF1.gameObject.SetActive(true);
                        selectDayTF.position = new Vector3(loginsTF[_index].position.x, loginsTF[_index].position.y, selectDayTF.position.z);
                        selectDayTF1.position = new Vector3(loginsTF[_index].position.x, loginsTF[_index].position.y, selectDayTF1.position.z);
                    }, 0.1f);
                }
                else
                {
                    // Already claimed today, so the current slot is shadowed like the past days.
                    UiMgr.self.setShadowColor(loginsTF[i]);
                }
            }
        }
    }

    public void ShowGetReward(System.Action action, int index)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Login_Get);
        // The slot's static check is hidden while getGouTF is moved over it to play the claim mark
        // instead.
        gousTF[index].gameObject.SetActive(false);
        selectGetTF.gameObject.SetActive(true);
        getGouTF.gameObject.SetActive(true);
        selectGetTF.position = new Vector3(loginsTF[index].position.x, loginsTF[index].position.y, selectGetTF.position.z);
        getGouTF.position = new Vector3(gousTF[index].position.x, gousTF[index].position.y, getGouTF.position.z);

        // Only the latest callback is kept; a second call within 1.5 s replaces it, and both
        // pending coroutines then invoke the new one.
        rewardaction = action;

        StartCoroutine(showDelay());
    }

    IEnumerator showDelay()
    {
        yield return new WaitForSeconds(1.5f);
        if (rewardaction != null) rewardaction();
    }
}
