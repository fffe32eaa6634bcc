// Stand-in for the ad and cross-promotion SDK: no ad is shown, none is available, none is watched.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum PushType { Reward, Interstitial, TeShu, 复活, 成功结算, Money, n_VideoEnterPackage, 免费获得10钻石 }

public enum ADSite { 复活, 结算, 钻石金币购买, 角色选择, 载具选择, 七日登陆双倍领取, 登陆后奖励界面 }

public enum WatchVideoType { 免费复活, PromptDiamond, PromptMoney, 免费获得10钻石 }

namespace GMGSDK
{
    public enum AdPlayResultCode { UnknowErr, Success, AdNotCompleted, AdNotHasAd, AdNotLoadSuccess, AdNotCached, AdReturnNoReward, BalanceLimit }

    public class GameShowData
    {
        public int id;
        public string icon;
        public Action<int> clickEvt;
    }

    public static class GMGSDK
    {
        // Only a test sets this; ads are then available and every one is watched to the end.
        public static bool TestWatched;

        public static bool hasAdType(global::PushType type) { return TestWatched; }

        public static void ShowAdAndVideo(int pos, Action<bool, global::PushType, AdPlayResultCode, int> callback)
        {
            Debug.Log("Ads: " + (TestWatched ? "watched" : "no ad") + " at " + pos);
            callback(TestWatched, global::PushType.Reward, TestWatched ? AdPlayResultCode.Success : AdPlayResultCode.AdNotHasAd, 0);
        }

        public static void GetGamePromotionData(bool refresh, int posId, Action<List<GameShowData>> callback) { callback(new List<GameShowData>()); }

        public static void SendGamePromotionLog(int posId, int id) { Debug.Log("Ads: promotion " + id + " shown at " + posId); }
    }

    // PanelShowVideo.cs writes these qualified; they are the same values as the global enums.
    public static class PushType
    {
        public const global::PushType Reward = global::PushType.Reward;
    }

    public static class ADSite
    {
        public const global::ADSite 登陆后奖励界面 = global::ADSite.登陆后奖励界面;
    }
}
