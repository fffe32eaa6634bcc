/*
 * Holds global switches set in the inspector on a singleton that persists across scenes. Other
 * code reads them through InitSet.self, for example passAllChapter in PanelLevelGoal. Awake
 * publishes the instance, caps the frame rate and registers the SDK implementation once the SDK
 * initializes. Start acts on two switches: it loads a test gift box and can wipe all PlayerPrefs.
 */
using System.Xml.Serialization;
using System;
using UnityEngine;
using QuanemexInterSDK;
using LitJson;

//配置环境、全局变量
public class InitSet : MonoBehaviour {
    /// <summary>
    /// Set in Awake; read elsewhere through InitSet.self.
    /// </summary>
    public static InitSet self;
    //编辑器设置
    //数据清除
    [CNName("清除存档", false)]
    public bool beClearAllData;
    //跳过教学
    [CNName("屏蔽教学", false)]
    public bool beCancleTeach;
    //剧情对话
    [CNName("屏蔽对话", false)]
    public bool beCancleDialog;
    //章节检测
    [CNName("任意关可玩", false)]
    public bool passAllChapter;
    [CNName("测试服务器开关", false)]
    public bool popUpPayment;
    //所有试用角色
    [CNName("屏蔽试用角色", false)]
    public bool beUnTryRole;
    //测试弹特殊礼包
    [CNName("测试弹特殊礼包", false)]
    public bool showGift;
    [KV.VisibilityWithBool("showGift", true)]
    public string showGiftStr;
    //购买寻宝按钮
    [CNName("屏蔽寻宝", false)]
    public bool BeDisappearLottery;
    //渠道选择
    public BuildChannnel buildChannel;
    static Action pr;

    public int SetChapterI;
    [CNName("测试特殊用户", false)]
    public bool beTestSpecialUser;
    //激活码
    public bool beCheckCD;
    [KV.VisibilityWithBool("beCheckCD", true)]
    public string cdKey;

    // 直接设置抽奖次数
    public int LimitLuckNum;

    // 不显示游戏内支付进度条
    public bool beNotShowPayloading;

    void Awake() {
        self = this;
        DontDestroyOnLoad(gameObject);
        // Caps rendering at 50 frames per second.
        Application.targetFrameRate = 50;
        //sdk
        LAldenia.OnInit += () => {
            LAldenia.Instance.RegisterSDKInf(new DefaultSDKInfImpl());
        };
    }

    void Start() {
        if (self.showGift) {
            // showGiftStr is only used when showGift is on.
            ShowGiftBox.self.GetShowGiftBoxData(self.showGiftStr);
        }

        if (self.beClearAllData) {
            // While this switch is on, every PlayerPrefs key is deleted on each launch.
            PlayerPrefs.DeleteAll();
        }
    }
}

/// <summary>
/// Build target choices selected through buildChannel.
/// </summary>
public enum BuildChannnel {
    NoChannel,
    /// <summary>
    /// Ipone
    /// </summary>
    Golden_Jyc_Ios,
    /// <summary>
    /// Global
    /// </summary>
    Google_Play,
    Golden_Jyc_SolreNex_LeYuan,
    UUC
}
