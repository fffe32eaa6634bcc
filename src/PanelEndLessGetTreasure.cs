/*
 * Runs the treasure reward that follows an endless-mode wave. Enabling the panel locks input and
 * plays the box animation, and Update then steps a state value from waiting to opening. When the
 * opening ends, either a new role is offered, or coins, shards and diamonds are computed, granted
 * and shown in turn. ExitPanel hands control back to the wave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelEndLessGetTreasure : MonoBehaviour
{
    public const string panelName = "PanelEndLessGetTreasure";
    public static PanelEndLessGetTreasure self;

    [CNName("展示宝箱")]
    public GameObject GetTreasureTF;
    [CNName("展示奖励")]
    public GameObject GetRewardTF;
    [CNName("展示奖励角色")]
    public GameObject GetRoleTF;


    [CNName("宝箱动画")]
    public Animator showTreasureAni;       //宝箱动画
    [CNName("宝箱展示时间")]
    public float showTreasureTM;    //宝箱展示时间
    public GameObject treasureOpen;
    public float delayTreasureOpen;

    public GameObject[] getRewardAni;
    public Animator[] rewardAnis;
    public Image[] rewardIMG;       //图片
    public Text[] rewardNumTX;   //图片数量
    public float getRewardDelay;  //连续获得奖励的间隔
    public float showRewardTM;//奖励展示时长

    public ShowTanks showTanks;
    public ShowPlanes showPlane;

    [System.Serializable]
    public class EndLessRewardSuiPian
    {
        [CNName("碎片类型")]
        public ItemEnum rewardSuiPianId;    //碎片类型
        [CNName("基础获得站")]
        public int endLessWaveBase;      //获得时的基础站数
        [CNName("站间隔数")]
        public int endLessWaveAdd;      //站数间隔(增加数)
        [CNName("最大幅度")]
        public int MaxLV;   //数据系数
        [CNName("获得碎片基数")]
        public int GetSuiPianBase;   //获得碎片基数
    }

    public EndLessRewardSuiPian[] rewardSuiPians;


    [System.Serializable]
    public class EndLessRewardDiamond
    {
        [CNName("次数")]
        public int waveTime;      //获得时的基础站数
        [CNName("奖励数")]
        public int rewardNum;   //奖励数
        [CNName("概率")]
        public int percent;      //概率
    }

    public List<EndLessRewardDiamond> rewardDiamonds;

    //角色碎片
    public Image RewardRoleIMG; //角色显示
    public Sprite[] RewardRoleSPRs;

    /// <summary>
    /// This is the state read by Update: 0 waits for the box, 1 plays the opening, 3 shows items
    /// and 4 shows a role. Update acts only on states 0 and 1.
    /// </summary>
    int openTreasureIndex = 0;   //宝箱展示状态
    /// <summary>
    /// Holds elapsed seconds while the state is 0, and afterwards an absolute Tool.time deadline
    /// for showing the open-box object.
    /// </summary>
    float showTM = 0;

    Role mRole = new Role();

    public static bool bePanelActive()
    {
        if(self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform findForm = UiMgr.self.GetPanel(panelName, 1);
            if (findForm)
            {
                self = findForm.GetComponent<PanelEndLessGetTreasure>();
            }
        }

        self.gameObject.SetActive(true);
    }


    void OnEnable()
    {
        Data.self.beBtnDisable = true;
        showTM = 0;
        openTreasureIndex = 0;
        showTreasureAni.Play("ShowBox", -1, 0f);

        GetTreasureTF.SetActive(true);
        GetRewardTF.SetActive(false);
        GetRoleTF.SetActive(false);

        treasureOpen.SetActive(false);

        // The player loses control and is put in its Move state while the panel is open; ExitPanel
        // gives control back.
        Data.self.CurPlayer.IsDisControl = true;
        Data.self.CurPlayer.SetState(Player.StateEnum.Move);
        Data.self.CurPlayer.SetControlMove(false, false);

        if (Data.self.beEndLessBoss)
        {
            SoundEffectMgr.self.SetPlayBgAC(UiMgr.self.gameBgAudio);
        }
    }

    public void ExitPanel()
    {
        gameObject.SetActive(false);
        // Unlocks what OnEnable and the wave's win locked, so the next wave can be played.
        Data.self.beBtnDisable = false;
        Data.self.isGameWin = false;
        ChapterMgr.self.GameStart = true;

        Data.self.CurPlayer.IsDisControl = false;

        GamePanel.self.taskShow.ShowTipRewardRole();
    }

    void Update()
    {
        switch (openTreasureIndex)
        {
            case 0:
                showTM += Tool.deltaTime;
                if (showTM >= showTreasureTM)
                {
                    // After the wait, showTM is reused as a deadline: with Tool.time at 50 and
                    // delayTreasureOpen at 0.3, the open-box object appears once Tool.time passes
                    // 50.3.
                    showTM = Tool.time + delayTreasureOpen;
                    BtnOpenTreasure();
                }
                break;
            case 1:
                AnimatorStateInfo openTreasureAni = showTreasureAni.GetCurrentAnimatorStateInfo(0);
                // Play takes effect on a later animator update, so until the state reads OpenBox,
                // the old ShowBox progress is not taken for the end of the opening.
                if (!openTreasureAni.IsName("OpenBox"))
                    return;
                if (showTM < Tool.time)
                {
                    if (!treasureOpen.activeSelf)
                    {
                        treasureOpen.SetActive(true);
                    }
                }

                if (openTreasureAni.normalizedTime >= 1.0f)
                {
                    // Both branches move the state to 4 or 3, so this runs once per opening; a
                    // role reward replaces the item rewards for that wave.
                    if(!OpenRewardRole())
                    {
                        OpenGetReward();
                    }
                }
                break;
        }
    }

    IEnumerator DelayOpenTreasure()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(showTreasureTM));
        BtnOpenTreasure();
    }

    public void BtnOpenTreasure()
    {
        // Only the waiting state may open the box, so a button press and the timed open cannot
        // both play it.
        if (openTreasureIndex != 0)
            return;

        openTreasureIndex = 1;
        showTreasureAni.Play("OpenBox", -1, 0f);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TreasureOpen);
    }


    void OpenGetReward()
    {
        openTreasureIndex = 3;
        GetTreasureTF.SetActive(false);
        GetRewardTF.SetActive(true);

        float delayShow = 0;

        // Slot 0 is coins, slot 1 is shards and every later slot is diamonds. rewardAnis,
        // rewardIMG, rewardNumTX and Data.self.endLessRewardItemData must be at least as long as
        // getRewardAni.
        for (int i = 0; i < getRewardAni.Length; i++)
        {
            getRewardAni[i].gameObject.SetActive(false);
            rewardAnis[i].enabled = false;

            var rewardItemData = new GameItemData();

            if (i == 1)
            {
                rewardItemData = GetSuiPianReward();       //获得碎片
            }
            else if(i == 0)
            {
                rewardItemData.itemEnum = ItemEnum.Coin;

                rewardItemData.itemNum = ChapterMgr.self.getChapterRewardCoins(EndLessModeMgr.Instance.waveNum);

                int addRewardNum = 0;
                if (PanelVip.beBuyVip1)
                {
                    addRewardNum += 5;
                }
                if (PanelVip.beBuyVip2)
                {
                    addRewardNum += 10;
                }
                // VIP bonuses add up as percentages: with both bought, 200 coins become 200 + 200
                // * 15 / 100 = 230.
                if (addRewardNum != 0)
                {
                    rewardItemData.itemNum += rewardItemData.itemNum * addRewardNum / 100;
                }           
            }
            else
            {
                rewardItemData.itemEnum = ItemEnum.Diamond;

                rewardItemData.itemNum = getRewardDiamond( EndLessModeMgr.Instance.waveNum);

            }

            // A slot with nothing won stays hidden and does not advance the stagger, so the shown
            // items appear one getRewardDelay apart.
            if (rewardItemData.itemNum == 0)
            {
                getRewardAni[i].gameObject.SetActive(false);
            }
            else
            {
                rewardIMG[i].sprite = Constant.getItemImg((int)rewardItemData.itemEnum);
                rewardNumTX[i].text = "X" + rewardItemData.itemNum;
                LItemManager.Instance.AddItem((int)rewardItemData.itemEnum, rewardItemData.itemNum);
                delayShow += getRewardDelay;

                Data.self.endLessRewardItemData[i] += rewardItemData.itemNum;
                StartCoroutine(SHowRewardItem(i, delayShow));
            }
        }
        // The exit timer runs alongside the item coroutines and counts from now, not from the last
        // item.
        StartCoroutine(ShowRewardDelay());
    }

    /// <summary>
    /// 展示奖励
    /// </summary>
    IEnumerator SHowRewardItem(int index, float delay)
    {
        getRewardAni[index].gameObject.SetActive(true);
        // While it waits, the item is switched on at 1% scale; it gets full size and its animator
        // when the delay ends.
        getRewardAni[index].transform.localScale = Vector3.one * 0.01f;
        yield return StartCoroutine(Data.self.GameDelayTime(delay));
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_LotteryGet);
        rewardAnis[index].enabled = true;
        getRewardAni[index].gameObject.SetActive(true);
        getRewardAni[index].transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 展示完毕退出
    /// </summary>
    IEnumerator ShowRewardDelay()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(showRewardTM));
        ExitPanel();
    }

    
    GameItemData GetSuiPianReward()
    {
        var itemData = new GameItemData();
        int wave = EndLessModeMgr.Instance.waveNum;            
        for (int i = 0; i < rewardSuiPians.Length; i++)
        {
            int waveIndex = wave - rewardSuiPians[i].endLessWaveBase;
            // Shards are given every 4 waves from endLessWaveBase, never before it; the last
            // matching entry wins.
            if (waveIndex >= 0 && waveIndex % 4 == 0)
            {
                int pickWave = (waveIndex / 4) + 1;
                if (pickWave > rewardSuiPians[i].MaxLV)
                {
                    pickWave = rewardSuiPians[i].MaxLV;
                }
                itemData.itemEnum = rewardSuiPians[i].rewardSuiPianId;
                // Unity's integer Random.Range excludes its upper bound, so this always yields
                // GetSuiPianBase + pickWave - 1. For example, endLessWaveBase 5, wave 13,
                // GetSuiPianBase 2 and MaxLV 5 give waveIndex 8, pickWave 3 and 4 shards.
                itemData.itemNum = UnityEngine.Random.Range(rewardSuiPians[i].GetSuiPianBase + pickWave - 1, rewardSuiPians[i].GetSuiPianBase + pickWave);
            }
        }
        return itemData;
    }

    /// <summary>
    /// 是否获得钻石奖励
    /// </summary>
    int getRewardDiamond( int bossWave)
    {
        if (!Data.self.beEndLessBoss)
        {
            return 0;
        }
        // Each call counts one more boss wave in Data, and the entries below are matched against
        // that count.
        Data.self.EndLessBossWave++;
        for (int i = 0; i < rewardDiamonds.Count; i++)
        {
            if (Data.self.EndLessBossWave == rewardDiamonds[i].waveTime ||
                rewardDiamonds[i].waveTime == -1)
            {
                // A waveTime of -1 matches every count. The first time a count is reached on this
                // device, the reward is certain and a PlayerPrefs key records it; later runs that
                // reach the same count only get the random chance.
                if (!PlayerPrefs.HasKey("EndLessRewardDiamond" + Data.self.EndLessBossWave))
                {
                    PlayerPrefs.SetString("EndLessRewardDiamond" + Data.self.EndLessBossWave, "1");
                    return rewardDiamonds[i].rewardNum;
                }
                else
                {
                    // Range(1, 100) yields 1 to 99, so a percent of 30 wins on 29 of 99 rolls; a
                    // failed roll falls through to later entries instead of returning.
                    int randNum = UnityEngine.Random.Range(1, 100);
                    if (randNum < rewardDiamonds[i].percent)
                    {
                        return rewardDiamonds[i].rewardNum;
                    }
                }

            }

        }
        return 0;
    }

    bool OpenRewardRole()
    {
        mRole.roleI = -1;
        
        // Only wave 10 or 20 can offer a role, and only a role not owned yet; otherwise roleI
        // stays -1 and the item rewards follow.
        if(EndLessModeMgr.Instance.waveNum == 10 && !GameDataSave.BeHas(RoleType.T_Car, 1))
        {
            mRole.roleType = RoleType.T_Car;
            mRole.roleI = 1;
        }
        else if(EndLessModeMgr.Instance.waveNum == 20 && !GameDataSave.BeHas(RoleType.T_Sheep, 3))
        {
            mRole.roleType = RoleType.T_Sheep;
            mRole.roleI = 3;
        }

        if (mRole.roleI == -1)
        {
            return false;
        }

        openTreasureIndex = 4;
        GetTreasureTF.SetActive(false);
        GetRoleTF.SetActive(true);

        showTanks.gameObject.SetActive(false);
        showPlane.gameObject.SetActive(false);

        // Role type 0 uses the tank viewer and sprite 0; any other type uses the plane viewer and
        // sprite 1.
        if ((int)mRole.roleType == 0)
        {
            showTanks.showTanks(mRole.roleI);
            showTanks.gameObject.SetActive(true);
        }
        else
        {
            showPlane.showPlanes(mRole.roleI);
            showPlane.gameObject.SetActive(true);
        }
        RewardRoleIMG.sprite = RewardRoleSPRs[(int)mRole.roleType == 0 ? 0 : 1];
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_LotteryGet);
        return true;
    }
    /// <summary>
    /// Saves the offered role and closes the panel; state 4 starts no exit timer, so the role
    /// screen stays open until this or ExitPanel runs.
    /// </summary>
    public void GetRewardRole()
    {
        GameDataSave.BuyRole(mRole.roleType, mRole.roleI);
        ExitPanel();
    }

}
