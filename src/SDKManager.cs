/*
 * A singleton that survives scene loads and wraps the ad SDK. It shows interstitials without
 * handling their result, reports whether an ad type is available, and plays rewarded videos. For
 * videos, the SDK's result code is stored in adResType and routed to the success callback or to
 * the optional failure callback. Only Reward and Interstitial results are acted on, and codes not
 * listed in the switch are dropped without calling either callback.
 */
using System;
using UnityEngine;
using GMGSDK;
using LSDK;

public class SDKManager : MonoBehaviour
{
    public static SDKManager instance;

private Action<bool, PushType, AdPlayResultCode, int> callback;
/// <summary>
/// The last result code seen from a video play; ignored types and codes leave it unchanged.
/// </summary>
public AdPlayResultCode adResType;


    void Awake() {
        instance = this;
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// 打开插屏广告
    /// </summary>
    public void OpenScreenAdvertisement(int pos)
    {
        Debug.Log("插屏广告" + pos);
        GMGSDK.GMGSDK.ShowAdAndVideo(pos, (success, type, resultCode, id) =>
        {
            return;
        });
    }

    /// <summary>
    /// Set by the video result callback and returned by OnVideoGiftPackgeClick.
    /// </summary>
    private bool isLookSuccess;

    //视频广告
    public bool OnVideoGiftPackgeClick(int pos, Action callback, Action failueAct = null)
    {
        Debug.Log("视频广告" + pos);
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            callback();     //测试用 
            isLookSuccess = false;
            Debug.Log("pc上看鬼哦！");
            if (failueAct != null)
            {
                failueAct();
            }
        }
        else
        {
        GMGSDK.GMGSDK.ShowAdAndVideo(pos, (success, type, resultCode, cdTm) =>
        {
            Debug.Log("type" + type);
            Debug.Log("resultCode" + resultCode);
            // Other push types are ignored: no callback runs and adResType is not changed.
            if (type == PushType.Reward || type == PushType.Interstitial)
            {
                switch (resultCode)
                {
                    // Every non-success case below does the same thing: record the code, clear the
                    // success flag, and call failueAct if one was given.
                    case AdPlayResultCode.AdNotCompleted:
                        {//广告未播放完成
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                        }
                        break;

                    case AdPlayResultCode.AdNotLoadSuccess:
                        {//没有加载广告成功
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                        }
                        break;

                    // Only this case calls callback, and it does so before isLookSuccess is set to
                    // true.
                    case AdPlayResultCode.Success:
                        {//成功
                            adResType = resultCode;
                            callback();
                            isLookSuccess = true;
                        }
                        break;

                    case AdPlayResultCode.AdNotCached:
                        {//没有加载广告成功
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                        }
                        break;

                    case AdPlayResultCode.AdNotHasAd:
                        {//没有广告
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                        }
                        break;

                    case AdPlayResultCode.AdReturnNoReward:
                        {//由于视频不完整，没有获得任何奖励
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                        }
                        break;

                    case AdPlayResultCode.UnknowErr:
                        {//不明错误
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                        }
                        break;

                    case AdPlayResultCode.BalanceLimit:
                        {//余额不足
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                        }
                        break;
                }
            }
        });
        }
        return isLookSuccess;
    }

    /// <summary>
    /// Unlike ADManager.GetADType there is no editor shortcut; it always asks the SDK.
    /// </summary>
    public bool GetADType(PushType type) {
        return GMGSDK.GMGSDK.hasAdType(type);
    }
}
