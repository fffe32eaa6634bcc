/*
 * Shows a seven-day login reward panel and grants at most one reward per calendar day, keeping
 * round progress in static fields that getSevelLoginData loads and saveSevenLoginData writes back.
 * OpenPanel finds and caches the panel, and openPanel activates it. OnEnable starts the entry
 * animation, and Update waits for it to end before drawing the reward row and enabling clicks. The
 * plain, VIP and video buttons all end in BtnReward, which grants the current day's item, advances
 * the counter, saves, and opens the reward popup. Closing the panel offers a video panel, or a
 * gift box when that panel does not open.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelSevenLogin : PanelBase
{
    /// <summary>
    /// Key passed to UiMgr.self.GetPanel to look this panel up.
    /// </summary>
    public const string panelName = "PanelSevenLogin";
    /// <summary>
    /// Cached by OpenPanel; the static fields below are read by static helpers even while the panel
    /// is closed.
    /// </summary>
    public static PanelSevenLogin self;

    /// <summary>
    /// Equals saveGetLoginRewardNum when today's reward is already taken, otherwise one more; for
    /// example, 3 claimed with the last claim yesterday gives 4.
    /// </summary>
    public static int curRewardDayNum = 0;  //当前第几天可领取的数那一天
    /// <summary>
    /// Ranges from 0 to 7 and is also the index into rewardDatas for the next claim.
    /// </summary>
    public static int saveGetLoginRewardNum = 0;    //本轮已领取第几天数奖励
    /// <summary>
    /// Holds DateTime.DayOfYear (1 to 366) of the last claim, so only the day number is compared
    /// with today.
    /// </summary>
    public static int saveGetLoginRewardDay = 0;    //领一轮或一次奖励的时间
    /// <summary>
    /// While false, the claim at index 6 grants a role instead of rewardDatas[6]; set to true when
    /// getSevelLoginData resets a finished round.
    /// </summary>
    public static bool beGetFirstSevenDay = false; //第一次七日奖励

    public LoginInAni loginInAni;
    /// <summary>
    /// Makes UpdateShowLoginAni run its block once per opening; exitPanel resets it.
    /// </summary>
    private bool beLoginInAni = false;

    public Button btnGet;
    public Button btnVipGet;
    public Button btnVideo;
    public Button btnBack;

    public LoginReward loginReward;

    public List<GameItemData> rewardDatas;

    public PanelInAni panelInAni;
    /// <summary>
    /// Set by the PanelInAni callback in OnEnable and polled by UpdateShowLoginAni.
    /// </summary>
    public bool beInAniOver = false;

    /// <summary>
    /// True only when the cached instance exists and its own GameObject is active.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
            return false;

        return true;
    }

    /// <summary>
    /// The first call looks the panel up through UiMgr and caches its component, and later calls
    /// reuse self.
    /// </summary>
    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform t = UiMgr.self.GetPanel(panelName);
            if (t)
                self = t.GetComponent<PanelSevenLogin>();
        }

        self.openPanel();
    }

    [Serializable]
    public class RewardDatas
    {
        public ItemEnum rewardType;
        public int rewardNums;
    }


    public void Awake()
    {
        // Registers the four buttons so their clicks reach OnButtonClick.
        AddEventListener(btnGet.gameObject, btnVipGet.gameObject, btnBack.gameObject, btnVideo.gameObject);
    }

    private void OnEnable()
    {
        beInAniOver = false;
        // Buttons ignore clicks until UpdateShowLoginAni sees the entry animation finish; with no
        // PanelInAni the flag is set at once and the next Update shows the row.
        canClick = false;

        if (panelInAni != null)
            panelInAni.SetInAni(() =>
            {
                beInAniOver = true;
            });
        else
            beInAniOver = true;
    }


    public void openPanel()
    {
        this.gameObject.SetActive(true);

        // Draws the row right away; UpdateShowLoginAni draws it again once the entry animation
        // ends.
        showLoginReward();
    }

    public void exitPanel()
    {
        this.gameObject.SetActive(false);

        // Clearing the flags and markers lets the next opening replay the entry sequence from a
        // clean row.
        loginInAni.hideTransform();

        beInAniOver = false;
        beLoginInAni = false;

        loginReward.selectGetTF.gameObject.SetActive(false);
        loginReward.getGouTF.gameObject.SetActive(false);

        // ShowPushPayment runs only when PanelShowVideo.OpenPanel returns false.
        if (!PanelShowVideo.OpenPanel())
        {
            ShowPushPayment();
        }
    }

    private void Update()
    {
        UpdateShowLoginAni();
    }

    void UpdateShowLoginAni()
    {
        // Runs once after the entry animation ends: it redraws the row, starts the button
        // animation and unlocks clicks.
        if (beInAniOver && !beLoginInAni)
        {
            loginReward.showLogin(saveGetLoginRewardNum);
            loginInAni.ShowBtnAni();
            beLoginInAni = true;
            canClick = true;
        }
    }

    //签到奖励显示调用
    void showLoginReward()
    {
        loginReward.showLogin(saveGetLoginRewardNum);
    }

    protected override void OnButtonClick(GameObject go)
    {
        // Clicks during the entry animation are dropped; each accepted click plays the back-button
        // clip.
        if (!canClick) return;
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
            BtnBack();
        else if (go == btnGet.gameObject)
            BtnReward(false);
        else if (go == btnVipGet.gameObject)
            BtnVip();
        else if (go == btnVideo.gameObject)
            BtnVedio();
    }

    public override void BtnBack()
    {
        exitPanel();
    }

    /// <summary>
    /// bedouble doubles the grant and is true on the VIP and video paths; beVideo only chooses the
    /// tip text and the popup's last flag.
    /// </summary>
    public void BtnReward(bool bedouble,bool beVideo = false)
    {
        // Already claimed means the round is done (7) or a claim was made today with a nonzero
        // count; the tip shows only on doubled calls, so a plain click just returns.
        if (saveGetLoginRewardNum >= 7 || ((saveGetLoginRewardDay == System.DateTime.Now.DayOfYear) && saveGetLoginRewardNum != 0))
        {
            if (bedouble != false)
            {
                UiMgr.self.panelShowTips.ShowWordTips("您已领取，请明日继续！");
            }
            return;
        }

        List<GameItemData> datas = new List<GameItemData>();
        bool beShowRole = false;
        string tip = string.Empty;

        // On the first round's seventh claim (index 6), the day's grant is the Sheep5_LYY role, or
        // compensation when it is already owned.
        if (!beGetFirstSevenDay && saveGetLoginRewardNum == 6)
        {
            // Not owned: the role is bought, and a doubled claim adds one level on top.
            if (!GameDataSave.BeHas(ItemEnum.Sheep5_LYY))
            {
                GameDataSave.BuyRole(ItemEnum.Sheep5_LYY);
                if (bedouble != false)
                {
                    GameDataSave.AddLevel(RoleType.T_Sheep, 4);
                    if (beVideo == false)
                    {
                        tip = "您是VIP，角色额外提升一级！";
                    }
                    else
                    {
                        tip = "由于您观看了视频，角色额外提升一级！";
                    }
                }
            }
            else
            {
                // Owned and below max level: one level is added, and a doubled claim checks the
                // max again before a second level, so the tip says two levels or one.
                if(GameDataSave.GetLevel(RoleType.T_Sheep, 4) < RoleDataConfig.self.GetRoleMaxLevel(RoleType.T_Sheep, 4))
                {
                    GameDataSave.AddLevel(RoleType.T_Sheep, 4);
                    tip = "由于您已经拥有懒羊羊，角色自动提升一级！";
                    if (bedouble != false)
                    {
                        if(GameDataSave.GetLevel(RoleType.T_Sheep, 4) < RoleDataConfig.self.GetRoleMaxLevel(RoleType.T_Sheep, 4))
                        {
                            GameDataSave.AddLevel(RoleType.T_Sheep, 4);
                            if (beVideo == false)
                            {
                                tip = "您是VIP，且已拥有懒羊羊，角色自动提升两级！";
                            }
                            else
                            {
                                tip = "由于您观看了视频，且已拥有懒羊羊，角色自动提升两级！";
                            }
                        }
                        else
                        {
                            if (beVideo == false)
                            {
                                tip = "您是VIP，且已拥有懒羊羊，角色自动提升一级！";
                            }
                            else
                            {
                                tip = "由于您观看了视频，且已拥有懒羊羊，角色自动提升一级！";
                            }
                        }
                    }
                }
                else
                {
                    // Owned at max level: adds item 2, 20000 plain or 40000 doubled.
                    LItemManager.Instance.AddItem(2, bedouble == false ? 20000 : 40000);
                    if (bedouble == false)
                    {
                        tip = "您的角色已满级，自动转换为20000金币！";
                    }
                    else
                    {
                        if (beVideo == false)
                        {
                            tip = "您是VIP，且您的角色已满级，自动转换为40000金币！";
                        }
                        else
                        {
                            tip = "由于您观看了视频，且您的角色已满级，自动转换为40000金币！";
                        }
                    }
                   
                }
            }
            // The popup shows the role item with no count.
            GameItemData gd = new GameItemData();
            gd.itemEnum = ItemID.GetRoleItemEnum(RoleType.T_Sheep, 4);
            datas.Add(gd);
            beShowRole = true;
        }
        else
        {
            // Index is 0 to 6 here, since 7 returned above; for example, a count of 3 in the
            // entry, doubled, grants 6.
            addRward(rewardDatas[saveGetLoginRewardNum].itemEnum, rewardDatas[saveGetLoginRewardNum].itemNum * (bedouble == false ? 1:2));
            GameItemData gd = new GameItemData();
            gd.itemEnum = rewardDatas[saveGetLoginRewardNum].itemEnum;
            gd.itemNum = rewardDatas[saveGetLoginRewardNum].itemNum * (bedouble == false ? 1 : 2);
            datas.Add(gd);
            if (bedouble != false)
            {
                if (beVideo != false)
                {
                    tip = "由于您观看了视频，获得了双倍奖励";
                }
            }
        }

        // Progress is advanced, stamped with today and saved before the claim animation plays.
        saveGetLoginRewardNum += 1;
        saveGetLoginRewardDay = DateTime.Now.DayOfYear;

        // Today's reward is now taken, so the current day equals the claimed count.
        curRewardDayNum = saveGetLoginRewardNum;

        saveSevenLoginData();
        Data.self.SetSaveData();

        showLoginReward();

        // Only a plain claim swaps the get button for the already-claimed one.
        if (bedouble == false)
        {
            loginInAni.btnGetAlready.gameObject.SetActive(true);
            loginInAni.btnReward.gameObject.SetActive(false);
        }

        // Animates the day just claimed (count minus 1) and opens the popup in the callback; the
        // last flag is true only for a doubled video claim.
        loginReward.ShowGetReward(() => {

            PanelGetReward.OpenPanel(datas, beShowRole,tip, bedouble== false ? false : beVideo != false);
        }, saveGetLoginRewardNum - 1);
    }

    void addRward(ItemEnum itemEnum ,int num)
    {
        LItemManager.Instance.AddItem((int)itemEnum, num);
    }

    /// <summary>
    /// VIP buyers claim double at once; everyone else is sent to the VIP panel showing all types.
    /// </summary>
    public void BtnVip()
    {
        if (PanelVip.beBuyVip1 || PanelVip.beBuyVip2)
        {
            BtnReward(true);
            return;
        }
        PanelVip.OpenPanel(PanelVip.VIPShowType.全部);
    }

    public void BtnVedio()
    {
        // Same claimed check as BtnReward, but the tip always shows, and it runs before any video
        // is requested.
        if (saveGetLoginRewardNum >= 7 || ((saveGetLoginRewardDay == System.DateTime.Now.DayOfYear) && saveGetLoginRewardNum != 0))
        {
            UiMgr.self.panelShowTips.ShowWordTips("您已领取，请明日继续！");
            return;
        }

        // The video callback claims double with the video flag set.
        ADManager.instance.SetWatchVideo(ADSite.七日登陆双倍领取, () => {
            BtnReward(true, true);
        });
    }

    /// <summary>
    /// Returns true when the panel opened; when today is claimed or the round is done it opens the
    /// video panel instead and returns false.
    /// </summary>
    public static bool showSevenLogin()
    {
        if (saveGetLoginRewardNum >= 7 || ((saveGetLoginRewardDay == System.DateTime.Now.DayOfYear) && saveGetLoginRewardNum != 0))
        {
            PanelShowVideo.OpenPanel();
            return false;
        }
        else
        {
            OpenPanel();
            return true;
        }
    }

    /// <summary>
    /// Both counters go through LPlayerUtils; the flag is stored in PlayerPrefs as the string "0"
    /// or "1".
    /// </summary>
    public static void saveSevenLoginData()
    {
        LPlayerUtils.Save("saveGetLoginRewardNum", saveGetLoginRewardNum);
        LPlayerUtils.Save("saveGetLoginRewardDay", saveGetLoginRewardDay);
        PlayerPrefs.SetString("beGetFirstSevenDay", beGetFirstSevenDay == false ? "0" : "1");
    }

    public static void getSevelLoginData()
    {
        saveGetLoginRewardNum = LPlayerUtils.GetInt("saveGetLoginRewardNum", 0);
        saveGetLoginRewardDay = LPlayerUtils.GetInt("saveGetLoginRewardDay", 0);
        beGetFirstSevenDay = (PlayerPrefs.GetString("beGetFirstSevenDay") == "1") ? true : false;

        // A finished round resets only on a later day: after the seventh claim today the count
        // stays 7 until tomorrow, then returns to 0, and beGetFirstSevenDay becomes true so later
        // rounds pay rewardDatas[6] instead of the role.
        if (saveGetLoginRewardNum >= 7 && saveGetLoginRewardDay != System.DateTime.Now.DayOfYear)
        {
            saveGetLoginRewardNum = 0;
            saveGetLoginRewardDay = 0;
            beGetFirstSevenDay = true;
            saveSevenLoginData();
        }

        // For example, a count of 3 with the last claim today gives 3, and with an earlier claim
        // gives 4.
        if (saveGetLoginRewardDay == System.DateTime.Now.DayOfYear)
        {
            curRewardDayNum = saveGetLoginRewardNum;
        }
        else
        {
            curRewardDayNum = saveGetLoginRewardNum + 1;
        }
    }

    public void ShowPushPayment()
    {
        // VIP buyers never see the gift box when the panel closes.
        if (PanelVip.beBuyVip1 || PanelVip.beBuyVip2)
        {
            return;
        }
        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.每日登陆奖励界面关闭);
        
    }

    public void SetBtnGet()
    {
        // Only hides the plain get button; nothing here shows it again.
        if(PanelVip.beBuyVip1 || PanelVip.beBuyVip2)
        {
            btnGet.gameObject.SetActive(false);
        }
    }
}
