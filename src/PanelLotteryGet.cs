/*
 * A reward popup shows an item sprite and an "X" count. It plays a get-animation after
 * rewardGetAniDelay and deactivates itself after Data.self.GameDelayTime(2f) each time it is
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelLotteryGet : MonoBehaviour
{
    public static PanelLotteryGet self;

    public Image rewardItemIMG;
    public Text rewardNumTX;

    public GameObject rewardGetAni;
    public float rewardGetAniDelay;

    public static string panelName = "PanelLotteryGet";

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }
    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform task = UiMgr.self.GetPanel(panelName);
            if (task)
            {
                self = task.GetComponent<PanelLotteryGet>();
            }
        }
        // Opening only activates the panel; content comes from SetRewardItem, which callers invoke
        // separately.
        self.gameObject.SetActive(true);
    }

    public void SetRewardItem(ItemEnum rewardI, int rewardN)
    {
        if (rewardItemIMG)
        {
            // The item enum is passed as an int to Constant.getItemImg. Missing image or text
            // references are skipped, and a count of 5 shows as "X5".
            rewardItemIMG.sprite = Constant.getItemImg((int)rewardI);
        }
        if (rewardNumTX)
        {
            rewardNumTX.text = "X" + rewardN;
        }
    }

    private void Awake()
    {
        self = this;
    }

    private void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);

        // Both coroutines start from OnEnable, so each reopening restarts the auto-close timer and
        // the animation delay.
        StartCoroutine(DelayShow());

        // The animation object is hidden first so that it shows again after the delay on every
        // opening.
        rewardGetAni.SetActive(false);
        StartCoroutine(DelayGetAni());
    }
    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
    }

    IEnumerator DelayShow()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(2f));

        gameObject.SetActive(false);
    }

    IEnumerator DelayGetAni()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(rewardGetAniDelay));
        rewardGetAni.SetActive(true);
    }
    
}
