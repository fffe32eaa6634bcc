/*
 * A once-a-day panel that offers rewards for watching a rewarded video. CheckCanWatchVideo, run
 * from ADManager.Awake, reloads the saved day and open counter. It marks the panel showable when
 * today differs from the saved day and reward ads are available. OpenPanel counts and saves each
 * opening and fetches the panel lazily from UiMgr. A successful watch grants rewardList, resets
 * the counter, saves today's day and opens the reward panel.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PanelShowVideo : PanelBase {
    public const string panelName = "PanelSevenLoginVideo";
    public static PanelShowVideo self;

    public GameObject btnOK;
    public GameObject btnBack;

    public List<GameItemData> rewardList = new List<GameItemData>();

    /// <summary>
    /// Set by CheckCanWatchVideo; a successful watch sets it back to false.
    /// </summary>
    public static bool beCanShow;
    public static bool beHasWatchVideo;
    public static int saveShowVideoDay;

    /// <summary>
    /// Saved count of openings. OpenPanel refuses once it is above 3, and only a successful watch
    /// resets it to 0.
    /// </summary>
    public static int setTitleWatchTime;

    public static void CheckCanWatchVideo() {
        setTitleWatchTime = LPlayerUtils.GetInt(panelName + "_setTitleWatchTime", 0);
        saveShowVideoDay = LPlayerUtils.GetInt(panelName + "_saveShowVideoDay", 0);
        if (saveShowVideoDay != System.DateTime.Now.DayOfYear && ADManager.instance.GetADType(GMGSDK.PushType.Reward)) {
            beCanShow = true;
        }
    }

    public static bool bePanelActive() {
        if (self == null || !self.gameObject.activeSelf) return false;
        return true;
    }

    public static bool OpenPanel() {
        // Example: a counter of 3 still opens the panel and becomes 4, and the next call returns
        // false.
        if (!beCanShow || setTitleWatchTime > 3) return false;
        setTitleWatchTime++;
        LPlayerUtils.Save(panelName + "_setTitleWatchTime", setTitleWatchTime);

        if (self == null) {
            Transform t = UiMgr.self.GetPanel(panelName, 1);
            if (t) self = t.GetComponent<PanelShowVideo>();
        }
        self.openPanel();

        return true;
    }

    public void Awake() {
        AddEventListener(btnOK, btnBack);
    }

    public void openPanel() {
        gameObject.SetActive(true);
    }
    public void exitPanel() {
        gameObject.SetActive(false);
    }

    protected override void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        // Both buttons play the same back sound first.
        if (go == btnBack.gameObject) {
            BtnBack();
        } else if (go == btnOK) {
            BtnOK();
        }
    }

    public override void BtnBack() {
        exitPanel();
    }

    private void BtnOK() {
        ADManager.instance.SetWatchVideo(GMGSDK.ADSite.登陆后奖励界面, () => {
            for (int i = 0; i < rewardList.Count; i++) {
                LItemManager.Instance.AddItem((int)rewardList[i].itemEnum, rewardList[i].itemNum);
            }

            setTitleWatchTime = 0;
            beCanShow = false;
            saveShowVideoDay = System.DateTime.Now.DayOfYear;
            LPlayerUtils.Save(panelName + "_saveShowVideoDay", saveShowVideoDay);
            LPlayerUtils.Save(panelName + "_setTitleWatchTime", setTitleWatchTime);

            BtnBack();
            PanelGetReward.OpenPanel(rewardList, false, "由于您观看了视频，获得了大量奖励！",true);
        });
    }
}
