/*
 * Wraps the ad SDK for the game. It reports whether an ad type is available, shows interstitial
 * and rewarded videos, and runs a caller's callback only when a rewarded video reports success.
 * Daily watch limits per video type live in watchVideoConfig. Their counts are saved by array
 * index and cleared in Awake whenever the saved day-of-year differs from today's. A rewarded flow
 * goes from SetControlWatchVideo to SetWatchVideo to the SDK result, then to the reward, a count
 * increase and a save. It also keeps a per-level "double reward taken" flag, and it fetches
 * cross-promotion data, downloading the first entry's icon in a coroutine before handing it to the
 * caller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GMGSDK;

public class ADManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake. Other classes reach the manager through this, including
    /// PanelShowVideo.CheckCanWatchVideo, which Awake calls right after setting it.
    /// </summary>
    public static ADManager instance;

    /// <summary>
    /// Read only in the editor, where GetADType returns it instead of asking the SDK.
    /// </summary>
    public bool beTestAD;
    [Serializable]
    public class WatchVideoConfig {
        public WatchVideoType watchType;
        public int MaxShowTimes;    //最大次数，-1无限
        /// <summary>
        /// Today's watch count for this entry. It is saved under SaveWatchVedioTimes plus the
        /// entry's array index, so reordering the array moves saved counts onto other entries.
        /// </summary>
        [NonSerialized]
        public int saveShowTimes;    //保存次数
        public GameItemData rewardItemData;
    }
    public WatchVideoConfig[] watchVideoConfig;

    int saveNowDay; //当前日期

    public const string SaveNowDay = "AD_SaveNowDay";
    public const string SaveDoubleProperty = "AD_SaveDoubleProperty";
    [CNName("伙伴是否双倍属性", false)]
    public bool beMemberPropertyDouble;

    /// <summary>
    /// Suffixed with the watchVideoConfig index, so the entry at index 2 is saved under
    /// "AD_SaveWatchTimes_2".
    /// </summary>
    public const string SaveWatchVedioTimes = "AD_SaveWatchTimes_";

    [CNName("观看视频复活次数", false)]
    public int gameReliveTimeInLevel;

    [NonSerialized]
    Dictionary<int, int> gameSuccessDoubleReward = new Dictionary<int, int>();
    /// <summary>
    /// Suffixed with a level number. A saved 1 marks that level's double reward as taken; a 0 or a
    /// missing key means it is still available.
    /// </summary>
    public const string SaveLevelPassDouble = "SaveLevelPassDouble_";

    void Awake() {
        instance = this;

        // Must run after instance is set, because CheckCanWatchVideo asks ADManager.instance
        // whether reward ads are available.
        PanelShowVideo.CheckCanWatchVideo();

        saveNowDay = LPlayerUtils.GetInt(SaveNowDay, 0);
        beMemberPropertyDouble = LPlayerUtils.GetInt(SaveDoubleProperty, 0) == 0 ? false : true;

        // Counts are loaded before the day check, so they survive a restart on the same day.
        for (int i = 0; i < watchVideoConfig.Length; i++) {
            watchVideoConfig[i].saveShowTimes = LPlayerUtils.GetInt(SaveWatchVedioTimes + i, 0);
        }

        // DayOfYear runs from 1 to 366, so a saved 0 (first run, or after RestartData) always
        // triggers this reset. Any change of day clears every watch count and the double-property
        // flag.
        if (saveNowDay != DateTime.Now.DayOfYear) {
            saveNowDay = DateTime.Now.DayOfYear;
            LPlayerUtils.Save(SaveNowDay, saveNowDay);
            for (int i = 0; i < watchVideoConfig.Length; i++) {
                watchVideoConfig[i].saveShowTimes = 0;
                LPlayerUtils.Save(SaveWatchVedioTimes + i, watchVideoConfig[i].saveShowTimes);
            }

            beMemberPropertyDouble = false;
            LPlayerUtils.Save(SaveDoubleProperty, beMemberPropertyDouble ? 1 : 0);
        }
    }

    /// <summary>
    /// Wipes the saved ad state. The day goes to 0 so the next Awake treats it as a new day, and
    /// the counts and the double-property flag go to zero.
    /// </summary>
    public void RestartData() {
        saveNowDay = 0;
        LPlayerUtils.Save(SaveNowDay, saveNowDay);
        for (int i = 0; i < watchVideoConfig.Length; i++) {
            watchVideoConfig[i].saveShowTimes = 0;
            LPlayerUtils.Save(SaveWatchVedioTimes + i, watchVideoConfig[i].saveShowTimes);
        }
        beMemberPropertyDouble = false;
        LPlayerUtils.Save(SaveDoubleProperty, beMemberPropertyDouble ? 1 : 0);

        // Only levels 0 through 24 are cleared; flags for higher level numbers stay as they are.
        for (int i = 0; i < 25; i++) {
            LPlayerUtils.Save(SaveLevelPassDouble + i, 0);
        }
    }

    /// <summary>
    /// In the editor the SDK is skipped and beTestAD decides. Elsewhere the SDK says whether the
    /// given ad type is available.
    /// </summary>
    public bool GetADType(PushType type) {
        if (Application.isEditor) {
            return beTestAD;
        }
        return GMGSDK.GMGSDK.hasAdType(type);
    }


    /// <summary>
    /// Returns the limit (when beMax is true) or today's count for the first entry of this type. A
    /// type with no entry gives 0, and a limit of -1 is returned unchanged.
    /// </summary>
    public int GetWatchVideoShowTime(WatchVideoType type, bool beMax) {
        for (int i = 0; i < watchVideoConfig.Length; i++) {
            if (type == watchVideoConfig[i].watchType) {
                return beMax ? watchVideoConfig[i].MaxShowTimes : watchVideoConfig[i].saveShowTimes;
            }
        }
        return 0;
    }

    /// <summary>
    /// Checks the daily limit, then plays a video through SetWatchVideo. Only on success does it
    /// grant the entry's reward, raise and save the count, and call successBack. Example:
    /// MaxShowTimes 3 with saveShowTimes 3 shows the limit tip and returns, while MaxShowTimes -1
    /// is never blocked.
    /// </summary>
    public void SetControlWatchVideo(WatchVideoType type, ADSite site, bool rewardTip, Action successBack = null) {
        for (int i = 0; i < watchVideoConfig.Length; i++) {
            if (type == watchVideoConfig[i].watchType) {

                if (watchVideoConfig[i].saveShowTimes >= watchVideoConfig[i].MaxShowTimes && watchVideoConfig[i].MaxShowTimes != -1) {
                    UiMgr.self.panelShowTips.ShowWordTips("次数已达上限，请明日继续观看！");
                    return;
                }

                // The callback reads i later. It captures the loop variable itself, not a copy,
                // and the break below leaves i at the matched index, so the callback works on the
                // right entry.
                ADManager.instance.SetWatchVideo(site, () => {
                    // With itemEnum None no item or tip is given, but the watch still counts
                    // toward the limit.
                    if (watchVideoConfig[i].rewardItemData.itemEnum != ItemEnum.None) {
                        LItemManager.Instance.AddItem((int)watchVideoConfig[i].rewardItemData.itemEnum, watchVideoConfig[i].rewardItemData.itemNum);
                        var item = LItemManager.Instance.GetItem((int)watchVideoConfig[i].rewardItemData.itemEnum);
                        string itemName = item.name;
                        if (rewardTip) {
                            List<GameItemData> _list = new List<GameItemData>();
                            _list.Add(watchVideoConfig[i].rewardItemData);
                            PanelGetReward.OpenPanel(_list, false, "您观看了视频，获得" + watchVideoConfig[i].rewardItemData.itemNum + itemName + "！", true);
                        } else {
                            UiMgr.self.panelShowTips.ShowWordTips("您观看了视频，获得" + watchVideoConfig[i].rewardItemData.itemNum + itemName + "！");
                        }
                    }

                    // Counted only after a successful play, so a cancelled or failed video does
                    // not use up a daily watch.
                    watchVideoConfig[i].saveShowTimes++;
                    LPlayerUtils.Save(SaveWatchVedioTimes + i, watchVideoConfig[i].saveShowTimes);

                    if (successBack != null) {
                        successBack();
                    }
                });

                break;
            }
        }
    }

    /// <summary>
    /// True while the level's flag is unset (0 or never saved). After SetGameSuccessDouble saves 1,
    /// it returns false until RestartData clears levels 0 to 24.
    /// </summary>
    public bool CheckGameSuccessDouble(int level) {
        if (LPlayerUtils.GetInt(SaveLevelPassDouble + level, 0) == 0) {
            return true;
        }

        return false;
    }

    public void SetGameSuccessDouble(int level) {
        LPlayerUtils.Save(SaveLevelPassDouble + level, 1);
    }

    /// <summary>
    /// 打开插屏广告
    /// </summary>
    public void OpenScreenAdvertisement(int pos) {
        Debug.Log("插屏广告" + pos);
        // The result callback ignores every outcome.
        GMGSDK.GMGSDK.ShowAdAndVideo(pos, (success, type, resultCode, id) => {
            return;
        });
    }

    /// <summary>
    /// On Android the game sound is muted while the ad plays and restored when the SDK reports
    /// back; callBack runs only for AdPlayResultCode.Success. On every other platform no ad is
    /// shown and callBack runs at once, so rewards are granted directly.
    /// </summary>
    public void SetWatchVideo(ADSite showSite, Action callBack) {
        if (Application.platform == RuntimePlatform.Android) {
            if (SoundEffectMgr.self.beAllSoundPlay) SoundEffectMgr.self.SetAllSoundVolume(0);
            GMGSDK.GMGSDK.ShowAdAndVideo((int)showSite, (result, adType, resultCode, cdTimeRemain) => {
                if (SoundEffectMgr.self.beAllSoundPlay) SoundEffectMgr.self.SetAllSoundVolume(1);
                // Interstitial results return here, after the sound is restored, and never reach
                // callBack.
                if (adType == PushType.Interstitial) return;
                switch (resultCode) {
                    case AdPlayResultCode.AdNotCompleted:
                        break;
                    case AdPlayResultCode.AdNotHasAd:
                        UiMgr.self.panelShowTips.ShowWordTips("今天的视频已经看完了哦，请明天再试！");
                        break;
                    case AdPlayResultCode.AdNotLoadSuccess:
                        break;

                    case AdPlayResultCode.Success:
                        UiMgr.self.panelShowTips.ShowWordTips("视频播放成功！");
                        if (callBack != null) callBack();
                        break;
                    case AdPlayResultCode.AdReturnNoReward:
                        UiMgr.self.panelShowTips.ShowWordTips("视频还没有观看完成!");
                        break;
                    default:
                        UiMgr.self.panelShowTips.ShowWordTips("观看失败，请稍后重试！");
                        break;
                }
            });
        } else {
            if (callBack != null) callBack();
        }
        // Logged on both paths as soon as the request is made, not when the video ends.
        Debug.Log("showDomobVideo");
    }

    /// <summary>
    /// With null or empty data the caller gets (null, null) at once. Otherwise only the first entry
    /// is used, and the caller is answered after that entry's icon finishes downloading.
    /// </summary>
    public void GetGamePromotionData(int posId, Action<GameShowData, Texture> showAction) {
        GMGSDK.GMGSDK.GetGamePromotionData(true, posId, (_onGotDatas) => {
            if (_onGotDatas == null || _onGotDatas.Count <= 0) {
                showAction(null, null);
                return;
            }
            StartCoroutine(DownIcon(_onGotDatas[0], posId, showAction));
        });
    }
    public void ClickGamePromotionAD(GameShowData _data, int id) {
        // Forwards the id to the data's own click handler; _data must not be null.
        _data.clickEvt(id);
    }

    IEnumerator DownIcon(GameShowData _data, int posId, Action<GameShowData, Texture> action) {
        yield return StartCoroutine(DownGamePromotionIcon(_data, posId, action));
    }

    /// <summary>
    /// When Time.timeScale is 0 it polls isDone every frame instead of yielding the WWW; either way
    /// it continues only after the download finishes. action is called whether or not a texture
    /// came back, and a show log is then sent to the SDK.
    /// </summary>
    IEnumerator DownGamePromotionIcon(GameShowData _data, int posId, Action<GameShowData, Texture> action) {
        Debug.LogError("下载icon地址" + _data.icon);
        WWW myWWW = new WWW(_data.icon);
        if (Time.timeScale == 0) {
            while (!myWWW.isDone) {
                yield return null;
            }
        } else {
            yield return myWWW;
        }

        if (myWWW.texture != null) {
            Debug.LogError("下载icon成功，展示icon");
        }

        action(_data, myWWW.texture);
        GMGSDK.GMGSDK.SendGamePromotionLog(posId, _data.id);
    }

}
