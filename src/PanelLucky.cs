/*
 * Runs a two-tier lucky draw. LuckyData holds the inspector-set costs and weighted reward tables.
 * PanelLucky checks a per-day draw cap, spends the cost item and opens PanelLuckyGet, which rolls
 * the rewards, grants them, animates them in and offers a repeat. Index 0 means the normal draw
 * and 1 the special draw, both as an index into costLuckyDatas and for the separate daily
 * counters. Those counters are static fields of PanelLucky, persisted in PlayerPrefs and reset
 * when the stored day of year changes. PanelLuckyGaiLv only shows one of two info views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cost and size of one draw type: findNums is how many rewards a single draw hands out, and
/// costNums is how many of itemEnum it consumes.
/// </summary>
[System.Serializable]
public class CostLuckyDatas
{
    public ItemEnum itemEnum;
    public int findNums;
    public int costNums;
}

/// <summary>
/// One entry of a weighted reward table. percent is a relative weight added up against the rest of
/// its list, so it is a share of 100 only when the list sums to 100.
/// </summary>
[System.Serializable]
public class RewardDatas
{
    public ItemEnum getItemId;
    public int rewardNums;
    public int percent;
}

/// <summary>
/// Reward configuration reached through the static self, which Awake sets. PanelLucky.Start and
/// PanelLuckyGet.openPanel read it, so this component must have woken before them.
/// </summary>
public class LuckyData : MonoBehaviour
{
    public static LuckyData self;

    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// Indexed by draw type: entry 0 for the normal draw, entry 1 for the special draw. Start reads
    /// both, so at least two entries are needed.
    /// </summary>
    public CostLuckyDatas[] costLuckyDatas;
    /// <summary>
    /// Table used when a draw hands out exactly one reward.
    /// </summary>
    public List<RewardDatas> nomalRewardDatas;
    /// <summary>
    /// Table used for every slot of a multi-reward draw except the one fixed slot.
    /// </summary>
    public List<RewardDatas> specialRewardDatas;
    /// <summary>
    /// Fixed-slot table. Only indices 0 and 1 are ever picked, so it needs two entries.
    /// </summary>
    public List<RewardDatas> fixRewardDatas;
}

public class PanelLucky : PanelBase
{
    public const string panelName = "Lucky";

    /// <summary>
    /// Set lazily by OpenPanel and cleared in OnDestroy. PanelLuckyGet calls self.updateLimitNum
    /// after a repeat draw.
    /// </summary>
    public static PanelLucky self;

    void Awake()
    {
        AddEventListener(btnBack.gameObject);
        AddEventListener(btnFind.gameObject);
        AddEventListener(btnSpecialFind.gameObject);
    }

    void OnDestroy()
    {
        self = null;
    }
    #region 普通幸运抽取次数限制

    /// <summary>
    /// Draws made today for each type. Both are capped by the same InitSet.self.LimitLuckNum, and
    /// they are reloaded from PlayerPrefs only in openPanel.
    /// </summary>
    public static int curNomalLuckLimitNum = 0;
    public static int curSpeicalLuckLimitNum = 0;
    /// <summary>
    /// Day of year of the last reset, stored as a float in PlayerPrefs and compared with
    /// DateTime.Now.DayOfYear.
    /// </summary>
    static float lastNomalLuckDayTm;
    static float lastSpeicalLuckDayTm;
    /// <summary>
    /// True when today's normal draws have reached the cap. A cap of zero or less means unlimited,
    /// so it returns false. Example: with cap 5, count 5 gives true and count 4 gives false.
    /// </summary>
    public static bool CheckNomalLuckLimitNum()
    {
        if (InitSet.self.LimitLuckNum <= 0)
            return false;
        if (curNomalLuckLimitNum >= InitSet.self.LimitLuckNum)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Counts one draw and persists it at once. Index 0 counts a normal draw; any other index
    /// counts a special draw.
    /// </summary>
    public static void AddLuckLimitNum(int index)
    {
        if (index == 0)
        {
            curNomalLuckLimitNum++;
            PlayerPrefs.SetInt("curNomalLuckLimitNum", curNomalLuckLimitNum);
        }
        else
        {
            curSpeicalLuckLimitNum++;
            PlayerPrefs.SetInt("curSpeicalLuckLimitNum", curSpeicalLuckLimitNum);
        }
    }
    /// <summary>
    /// Loads the normal counter and resets it to 0 when the stored day differs from today, writing
    /// both values back so the reset survives a restart. With no saved day the default 0 never
    /// equals a DayOfYear (1 to 366), so the first run also stores today.
    /// </summary>
    private static void GetNomalLuckLimitNum()
    {
        curNomalLuckLimitNum = PlayerPrefs.GetInt("curNomalLuckLimitNum", 0);
        lastNomalLuckDayTm = PlayerPrefs.GetFloat("lastNomalLuckDayTm", 0);
        if (lastNomalLuckDayTm != System.DateTime.Now.DayOfYear)
        {
            curNomalLuckLimitNum = 0;
            lastNomalLuckDayTm = System.DateTime.Now.DayOfYear;
            PlayerPrefs.SetInt("curNomalLuckLimitNum", curNomalLuckLimitNum);
            PlayerPrefs.SetFloat("lastNomalLuckDayTm", lastNomalLuckDayTm);
        }
    }
    /// <summary>
    /// Same rule as CheckNomalLuckLimitNum, applied to the special counter.
    /// </summary>
    public static bool CheckSpeicalLuckLimitNum()
    {
        if (InitSet.self.LimitLuckNum <= 0)
            return false;
        if (curSpeicalLuckLimitNum >= InitSet.self.LimitLuckNum)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same daily reset as GetNomalLuckLimitNum, on the special keys.
    /// </summary>
    private static void GetSpeicalLuckLimitNum()
    {
        curSpeicalLuckLimitNum = PlayerPrefs.GetInt("curSpeicalLuckLimitNum", 0);
        lastSpeicalLuckDayTm = PlayerPrefs.GetFloat("lastSpeicalLuckDayTm", 0);
        if (lastSpeicalLuckDayTm != System.DateTime.Now.DayOfYear)
        {
            curSpeicalLuckLimitNum = 0;
            lastSpeicalLuckDayTm = System.DateTime.Now.DayOfYear;
            PlayerPrefs.SetInt("curSpeicalLuckLimitNum", curSpeicalLuckLimitNum);
            PlayerPrefs.SetFloat("lastSpeicalLuckDayTm", lastSpeicalLuckDayTm);
        }
    }
    #endregion
    public Button btnBack;
    public Button btnFind;
    public Button btnSpecialFind;
    public ShowCostBtn nomalReward;
    public ShowCostBtn specialReward;
    public Text nomalLimitNum;
    public Text specialLimitNum;

    /// <summary>
    /// True only when the panel has been found and its own GameObject is active.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || self.gameObject.activeSelf == false)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Looks the panel up through UiMgr only on first use, caches its component in self, then shows
    /// it.
    /// </summary>
    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(panelName);
            if (panelTF)
                self = panelTF.GetComponent<PanelLucky>();
        }
        self.openPanel();
    }

    void Start()
    {
        // Fills the two cost buttons from costLuckyDatas entries 0 and 1.
        nomalReward.SetShowCost(LuckyData.self.costLuckyDatas[0].itemEnum,
            LuckyData.self.costLuckyDatas[0].costNums,string.Empty);
        specialReward.SetShowCost(LuckyData.self.costLuckyDatas[1].itemEnum,
            LuckyData.self.costLuckyDatas[1].costNums, string.Empty);
    }

    void openPanel()
    {
        this.gameObject.SetActive(true);
        // Both counters are reloaded, with any day reset applied, before updateLimitNum draws the
        // labels from them.
        GetNomalLuckLimitNum();
        GetSpeicalLuckLimitNum();
        updateLimitNum();
    }

    void exitPanel()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the remaining draws for each type, or the limit-reached text, and hides both labels
    /// when the cap is zero or less. Example: cap 5 with normal count 3 shows 2 remaining.
    /// </summary>
    public void updateLimitNum()
    {
        if (InitSet.self.LimitLuckNum > 0)
        {
            if (CheckNomalLuckLimitNum()) nomalLimitNum.text = "今日普通寻宝次数已达上限";
            else nomalLimitNum.text = "今日还可普通寻宝" + (InitSet.self.LimitLuckNum - curNomalLuckLimitNum) + "次";
            nomalLimitNum.gameObject.SetActive(true);
        }
        else nomalLimitNum.gameObject.SetActive(false);
        if (InitSet.self.LimitLuckNum > 0)
        {
            if (CheckSpeicalLuckLimitNum()) specialLimitNum.text = "今日神秘夺宝次数已达上限";
            else specialLimitNum.text= "今日还可神秘夺宝" + (InitSet.self.LimitLuckNum - curSpeicalLuckLimitNum) + "次";
            specialLimitNum.gameObject.SetActive(true);
        } else specialLimitNum.gameObject.SetActive(false);
    }

    protected override void OnButtonClick(GameObject go)
    {
        // The button sound plays for any click. The two find buttons then map to draw index 0 and
        // 1.
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnFind.gameObject)
        {
            BtnFind(0);
        }
        else if (go == btnSpecialFind.gameObject)
        {
            BtnFind(1);
        }
    }

    /// <summary>
    /// 返回
    /// </summary>
    public override void BtnBack()
    {
        exitPanel();
    }
    /// <summary>
    /// 寻宝
    /// </summary>
    public void BtnFind(int index)
    {
        // Logs the page visit, then refuses the draw with a tip once today's cap is reached. The
        // counter only goes up in StartLucky, so a failed payment uses no daily draw.
        if (index == 0) AldeniaManager.GetInstance.SendPageLog(false, "寻宝", "普通寻宝");
        else if (index == 1) AldeniaManager.GetInstance.SendPageLog(false, "夺宝", "神秘夺宝");

        if (index == 0 && CheckNomalLuckLimitNum())
        {
            UiMgr.self.panelShowTips.ShowWordTips("今日普通寻宝次数已达上限");
            return;
        }
        else if (index == 1 && CheckSpeicalLuckLimitNum())
        {
            UiMgr.self.panelShowTips.ShowWordTips("今日神秘夺宝次数已达上限");
            return;
        }
        CostLuckyDatas curLuckyCostData = LuckyData.self.costLuckyDatas[index];
        // UseItem gets a log entry whose second value is 102 plus the draw index, so the two draw
        // types log under different values.
        if (LItemManager.Instance.UseItem((int)curLuckyCostData.itemEnum, curLuckyCostData.costNums,
            LogData.Get(LPayReason.HUOBI_XIAOHAO, 102 + index, 1)))
        {
            StartLucky(index);
        }
        else
        {
            // When paying fails, PanelTicketTips opens with a callback that retries the same
            // payment and starts the draw only if that succeeds.
            PanelTicketTips.OpenPanel((int)curLuckyCostData.itemEnum, curLuckyCostData.costNums, delegate ()
            {
                if (LItemManager.Instance.UseItem((int)curLuckyCostData.itemEnum, curLuckyCostData.costNums,
                    LogData.Get(LPayReason.HUOBI_XIAOHAO, 102 + index, 1)))
                {
                    StartLucky(index);
                }
            });
        }
    }
    /// <summary>
    /// Counts the draw and refreshes the labels. It then opens the result panel and asks it for
    /// findNums rewards of this draw type.
    /// </summary>
    void StartLucky(int index)
    {
        CostLuckyDatas curLuckyCostData = LuckyData.self.costLuckyDatas[index];
        AddLuckLimitNum(index);
        updateLimitNum();
        PanelLuckyGet.OpenPanel(index);
        PanelLuckyGet.self.getTreasureReward(curLuckyCostData.findNums);
    }

    /// <summary>
    /// 改率
    /// </summary>
    public void BtnGaiLv(int index )
    {
        // Opens the info panel on the view for this draw index.
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        PanelLuckyGaiLv.OpenPanel(index);
    }
}

/// <summary>
/// Info panel. openPanel shows the nomal child for index 0 and the special child for any other
/// index.
/// </summary>
public class PanelLuckyGaiLv : PanelBase
{
    public const string panelName = "PanelLuckyGaiLv";

    public static PanelLuckyGaiLv self;
    public GameObject nomal;
    public GameObject special;
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
            return false;
        else
            return true;
    }
    public static void OpenPanel(int index)
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(panelName);
            if (panelTF)
                self = panelTF.GetComponent<PanelLuckyGaiLv>();
        }
        self.openPanel(index);
    }

    void openPanel(int  index)
    {
        this.gameObject.SetActive(true);
        nomal.SetActive(index==0);
        special.SetActive(!(index == 0));
    }
	
	void exitPanel()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// 返回
    /// </summary>
    public override void BtnBack()
    {
        exitPanel();
    }
}

/// <summary>
/// Result panel. getTreasureReward rolls, grants and animates the rewards. Clicks stay blocked
/// until the last item's animation ends, and BtnAgain repeats the same draw type and reward count.
/// </summary>
public class PanelLuckyGet : PanelBase
{
    public const string panelName = "PanelLuckyGet";
    public static PanelLuckyGet self;

    public Button btnBack; //奖励界面
    public Button btnFindAgain;
    public Transform btnBackTF;
    public Transform btnAgainTF;
    public Text againCostWord;
    public Text limitNum;
    public Transform particle_reward;
    public Transform[] rewardItems;
    public Image[] rewardItemImg;
    public Text[] rewardItemNum;

    int luckGetIndex;   //对应 PanelLucky ->btnFind.config   0是普通  1是高级
    /// <summary>
    /// Reward count of the current draw. getTreasureReward sets it, StartLucky reuses it for a
    /// repeat, and showRewardItems uses it to tell which index is last.
    /// </summary>
    int luckGetNums;
    /// <summary>
    /// Cost of the current draw type, captured in openPanel and used by BtnAgain.
    /// </summary>
    ItemEnum costItemEnum;
    int costNum;

    /// <summary>
    /// Mirror of the persisted flag recording that the guaranteed first normal reward has been
    /// given.
    /// </summary>
    bool beGetNomalRewardData;

    void Awake()
    {
        AddEventListener(btnBack.gameObject);
        AddEventListener(btnFindAgain.gameObject);
    }

    public static bool bePanelActive()
    {
        if (self == null || self.gameObject.activeSelf == false)
            return false;
        else
            return true;
    }
    public static void OpenPanel(int index)
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(panelName);
            if (panelTF)
                self = panelTF.GetComponent<PanelLuckyGet>();
        }
        self.openPanel(index);
    }

    public void openPanel(int index)
    {
        luckGetIndex = index;
        // Clicks are disabled and both buttons hidden until showRewardItems finishes the last
        // item.
        canClick = false;
        this.gameObject.SetActive(true);
        btnBackTF.gameObject.SetActive(false);
        btnAgainTF.gameObject.SetActive(false);


        costItemEnum = LuckyData.self.costLuckyDatas[luckGetIndex].itemEnum;
        costNum = LuckyData.self.costLuckyDatas[luckGetIndex].costNums;
        particle_reward.gameObject.SetActive(false);
        // Cost text is the cost count followed by the cost item's name.
        againCostWord.text = costNum + LItemManager.Instance.GetItem((int)costItemEnum).name;

        updateLuckyLimitNum();
    }
    /// <summary>
    /// Same label rule as PanelLucky.updateLimitNum, for this panel's draw type only.
    /// </summary>
    void updateLuckyLimitNum()
    {
        if (InitSet.self.LimitLuckNum > 0)
        {
            if (luckGetIndex == 0)
            {
                if (PanelLucky.CheckNomalLuckLimitNum()) limitNum.text = "今日普通寻宝次数已达上限";
                else limitNum.text = "今日还可普通寻宝" + (InitSet.self.LimitLuckNum - PanelLucky.curNomalLuckLimitNum) + "次";
            }
            else
            {
                if (PanelLucky.CheckSpeicalLuckLimitNum()) limitNum.text = "今日神秘夺宝次数已达上限";
                else limitNum.text = "今日还可神秘夺宝" + (InitSet.self.LimitLuckNum - PanelLucky.curSpeicalLuckLimitNum) + "次";
            }
            limitNum.gameObject.SetActive(true);
        }
        else limitNum.gameObject.SetActive(false);
    }
    public void exitPanel()
    {
        this.gameObject.SetActive(false);
    }

    protected override void OnButtonClick(GameObject go)
    {
        // Every click is ignored while the reward animation is running.
        if (!canClick)
            return;
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnFindAgain.gameObject)
        {
            BtnAgain();
        }
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    public override void BtnBack()
    {
        exitPanel();
    }

    //再来一次
    public void BtnAgain()
    {
        // Same cap check, payment and retry callback as PanelLucky.BtnFind, using the cost cached
        // in openPanel.
        if (luckGetIndex == 0 && PanelLucky.CheckNomalLuckLimitNum())
        {
            UiMgr.self.panelShowTips.ShowWordTips("今日普通寻宝次数已达上限");
            return;
        }
        else if (luckGetIndex == 1 && PanelLucky.CheckSpeicalLuckLimitNum())
        {
            UiMgr.self.panelShowTips.ShowWordTips("今日神秘夺宝次数已达上限");
            return;
        }
        if (LItemManager.Instance.UseItem((int)costItemEnum, costNum,
            LogData.Get(LPayReason.HUOBI_XIAOHAO, 102 + luckGetIndex, 1)))
        {
            StartLucky();
        }
        else
        {
            PanelTicketTips.OpenPanel((int)costItemEnum, costNum, delegate ()
            {
                if (LItemManager.Instance.UseItem((int)costItemEnum, costNum,
                    LogData.Get(LPayReason.HUOBI_XIAOHAO, 102 + luckGetIndex, 1)))
                {
                    StartLucky();
                }
            });
        }
    }
    /// <summary>
    /// Counts the draw and refreshes both panels' labels, which relies on PanelLucky.self being
    /// set. It then redraws with the previous reward count.
    /// </summary>
    void StartLucky()
    {
        PanelLucky.AddLuckLimitNum(luckGetIndex);
        updateLuckyLimitNum();
        PanelLucky.self.updateLimitNum();
        getTreasureReward(luckGetNums);    
    }

    //领取奖励
    public void getTreasureReward(int getNum)
    {
        if (!particle_reward.gameObject.activeSelf)
            particle_reward.gameObject.SetActive(true);
        canClick = false;
        luckGetNums = getNum;
        hideRewardItems();
        // A count of 1 draws from the normal table into slot 0. Any other count fills slots 0 to
        // getNum - 1 from the special table, except one slot that comes from the fixed table. Each
        // reward is granted through AddItem before its animation plays.
        if (getNum == 1)
        {
            int index = getNomalReward();
            this.rewardItemImg[0].sprite = Constant.getItemImg((int)LuckyData.self.nomalRewardDatas[index].getItemId);
            this.rewardItemNum[0].text = "X" + LuckyData.self.nomalRewardDatas[index].rewardNums.ToString();
            rewardItems[0].gameObject.SetActive(true);
            LItemManager.Instance.AddItem((int)LuckyData.self.nomalRewardDatas[index].getItemId, LuckyData.self.nomalRewardDatas[index].rewardNums);
            StartCoroutine(showRewardItems(rewardItems[0] ,0, 0f));
        }
        else
        {
            // Range with int arguments excludes the upper bound, so the fixed slot is one of 0 to
            // rewardItems.Length - 2. With 10 slots, that is 0 to 8.
            int fixReward = UnityEngine.Random.Range(0, rewardItems.Length - 1);
            float delay = 0;
            for (int i = 0; i < getNum; i++)
            {
                if (i == fixReward)
                {
                    // Range(1, 100) yields 1 to 99. A roll of 51 to 99 picks fixed entry 0 (49
                    // values), and 1 to 50 picks entry 1 (50 values).
                    int index = UnityEngine.Random.Range(1, 100) > 50 ? 0 : 1;
                    this.rewardItemImg[i].sprite = Constant.getItemImg((int)LuckyData.self.fixRewardDatas[index].getItemId);
                    this.rewardItemNum[i].text = "X" + LuckyData.self.fixRewardDatas[index].rewardNums.ToString();
                    rewardItems[i].gameObject.SetActive(true);
                    LItemManager.Instance.AddItem((int)LuckyData.self.fixRewardDatas[index].getItemId, LuckyData.self.fixRewardDatas[index].rewardNums);
                }
                else
                {
                    int index = getSpecialReward();
                    this.rewardItemImg[i].sprite = Constant.getItemImg((int)LuckyData.self.specialRewardDatas[index].getItemId);
                    this.rewardItemNum[i].text = "X" + LuckyData.self.specialRewardDatas[index].rewardNums.ToString();
                    rewardItems[i].gameObject.SetActive(true);
                    LItemManager.Instance.AddItem((int)LuckyData.self.specialRewardDatas[index].getItemId, LuckyData.self.specialRewardDatas[index].rewardNums);
                }
                StartCoroutine(showRewardItems(rewardItems[i], i, delay));
                // Staggers the items 0.3 s apart: item 0 at 0 s, item 1 at 0.3 s, and so on.
                delay += 0.3f;
            }
        }
		
		// Refreshes the role buttons on the plane and tank selection screens when those are
		// showing.
		if (PanelSelectPlane.bePanelActive()) {
            PanelSelectPlane.self.roleBtnContrl.showBtn(RoleType.T_Car, Data.self.curCarI, false);
        }
        if (PanelSelectTank.self.gameObject.activeSelf) {
            PanelSelectTank.self.roleBtnContrl.showBtn(RoleType.T_Sheep, Data.self.curPlayerI, false);
        }
    }

    /// <summary>
    /// Hides the item at near-zero scale and waits its delay. It then plays the sound, shows the
    /// huode child and runs a 1.2, 0.9, 1.05, 1 scale bounce lasting 0.4 s in total.
    /// </summary>
    private IEnumerator showRewardItems(Transform item, int index, float delay)
    {
        item.gameObject.SetActive(true);
        item.FindChild("huode").gameObject.SetActive(false);
        item.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        yield return new WaitForSeconds(delay);

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Luckey_Get);
        item.FindChild("huode").gameObject.SetActive(true);
        item.DOScale(1.2f, 0.2f).OnComplete(delegate ()
        {
            item.DOScale(0.9f, 0.1f).OnComplete(delegate ()
            {
                item.DOScale(1.05f, 0.05f).OnComplete(delegate ()
                {
                    item.DOScale(1f, 0.05f).OnComplete(() =>
                    {
                        // Only the item at index luckGetNums - 1 re-enables clicks and shows the
                        // buttons. Because of the 0.3 s stagger, it is also the last to finish.
                        if (index == luckGetNums - 1)
                        {
                            canClick = true;
                            showPanelButton();
                        }
                    });
                });
            });
        });
    }

    /// <summary>
    /// The back button appears at once and the repeat button 0.2 s later.
    /// </summary>
    void showPanelButton()
    {
        if (!btnBackTF.gameObject.activeSelf)
            btnBackTF.gameObject.SetActive(true);
        StartCoroutine(showAgain());
    }

    private IEnumerator showAgain()
    {
        yield return new WaitForSeconds(0.2f);
        if (!btnAgainTF.gameObject.activeSelf)
            btnAgainTF.gameObject.SetActive(true);
    }

    //获得奖励在对应的list中取得对应的index
    public int getNomalReward()
    {
        // The flag is stored as the string "1" or "0". While it is unset, the first normal roll
        // returns index 0 and sets it.
        beGetNomalRewardData = PlayerPrefs.GetString("beGetNomalRewardData", "0") == "1" ? true : false;
        if (!beGetNomalRewardData)
        {
            beGetNomalRewardData = true;
            PlayerPrefs.SetString("beGetNomalRewardData", beGetNomalRewardData ? "1" : "0");
            return 0;
        }
        else
        {
            // Rolls 1 to sum - 1 and maps the roll through getRewardIndex. Example: weights 50,
            // 30, 20 give sum 100; a roll of 60 passes 50 and lands under 80, so it returns index
            // 1.
            int percent = ((int)UnityEngine.Random.Range(1, getPercentDataSum(LuckyData.self.nomalRewardDatas)));
            return getRewardIndex(LuckyData.self.nomalRewardDatas, percent);
        }
    }

    public int getSpecialReward()
    {
        // Rolls 0 to sum - 1, so every unit of weight can be hit.
        int percent = (int)UnityEngine.Random.Range(0, getPercentDataSum(LuckyData.self.specialRewardDatas));
        return getRewardIndex(LuckyData.self.specialRewardDatas, percent);
    }

    private int getPercentDataSum(List<RewardDatas> rewardDatas)
    {
        int sum = 0;
        for (int i = 0; i < rewardDatas.Count; i++)
        {
            sum += rewardDatas[i].percent;
        }
        return sum;
    }

    /// <summary>
    /// Returns the first index whose running weight total exceeds percent. If none does, as with an
    /// empty list, it returns 0.
    /// </summary>
    private int getRewardIndex(List<RewardDatas> rewardDatas, int percent)
    {
        int tempIndex = 0;
        int sum = 0;
        for (int i = 0; i < rewardDatas.Count; i++)
        {
            sum += rewardDatas[i].percent;
            if (percent < sum)
            {
                return i;
            }
        }
        return tempIndex;
    }

    private void hideRewardItems()
    {
        // Clears every slot first, so no item from the previous draw stays visible.
        for (int i = 0; i < this.rewardItems.Length; i++)
        {
            this.rewardItems[i].gameObject.SetActive(false);
        }
    }
}
