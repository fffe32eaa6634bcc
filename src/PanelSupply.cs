/*
 * Drives an end-less mode supply panel that offers one of two things: repairing both the current
 * player and FollowC.self to full hp, or a real-money purchase of a role tied to the current wave.
 * openPanel decides which offer applies, gives the purchase precedence, and opens nothing when
 * neither applies. While open, the panel pauses time, registers an exit action with UiMgr and
 * reveals its buttons after a delay. Clicks are ignored until the background animation finishes
 * and while the repair animation plays. Update ends the repair animation by playing a sound and
 * closing the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PanelSupply : MonoBehaviour
{
    public const string panelName = "PanelEndLessSupply";
    public static PanelSupply self = null;

    /// <summary>
    /// True when the panel shows the repair offer and false for the purchase offer; OnDisable
    /// clears it.
    /// </summary>
    private bool beSupplyRepair;
    /// <summary>
    /// Mirrors the PlayerPrefs key of the same name and is reloaded in openPanel.
    /// </summary>
    public static bool BeHasRepairFree = false;  //当前存档是否已有过免费修复
    /// <summary>
    /// True only during the opening in which the single free repair was granted, which lets
    /// BtnRepair skip the coin charge.
    /// </summary>
    private bool beRepairFree = false;
    /// <summary>
    /// Inspector-configured purchase offer: the role item plus the waves at which it appears.
    /// CheckBuyRole matches waveNum against waveBaseNum or waveBaseNum + waveFlag * 4, so base 3
    /// with flag 2 matches waves 3 and 11.
    /// </summary>
    [System.Serializable]
    public class SupplyRole
    {
        public ItemEnum itemEnum;
        public int waveBaseNum;
        public int waveFlag;
    }

    public Image ShowSupplyItem;
    public GameObject ShowRepairWord;
    public GameObject ShowBuyWord;

    /// <summary>
    /// Highlight objects; ShowDetials enables at most one of them, chosen by the sprite index.
    /// </summary>
    public Transform[] roleLightAni;
    public SupplyRole[] supplyRoleList;
    /// <summary>
    /// Player sprites start at index 0 and car sprites at index 6, each offset by the role's list
    /// index.
    /// </summary>
    public Sprite[] SupplyItemIMGs;

    public Transform[] RewardTipWords;
    public Text[] RepairTX;
    public Text[] BuyTX;

    public Animator BgAni;
    /// <summary>
    /// Set while the background intro animation plays; Update clears it when that animation reaches
    /// its end.
    /// </summary>
    private bool initAni;
    public Transform BtnRepairTF;
    public Transform BtnBuyTF;
    public Transform TipWords;
    public Animator repairRoleAni;
    /// <summary>
    /// Blocks clicks and lets Update detect the end of the repair animation.
    /// </summary>
    private bool beRepairRoleAni;

    private int repairCostNum;
    private RoleType buyRoleType;
    private int buyRoleI;
    /// <summary>
    /// When true, a completed purchase also swaps the in-play role for the bought one.
    /// </summary>
    public bool BeChangeBuyRole;
    public ShowCostBtn btnBuyCost;
    private LPayItem buyRolePayItem;

    public Button btnRepair, btnBuy, btnGet, btnBack;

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
            Transform t = UiMgr.self.GetPanel(panelName);
            if (t)
            {
                self = t.GetComponent<PanelSupply>();
            }
        }
        self.openPanel();
    }

    private void Awake()
    {
        EventTriggerListener.Get(btnRepair.gameObject).onClick = this.OnButtonClick;
        EventTriggerListener.Get(btnBuy.gameObject).onClick = this.OnButtonClick;
        EventTriggerListener.Get(btnGet.gameObject).onClick = this.OnButtonClick;
        EventTriggerListener.Get(btnBack.gameObject).onClick = this.OnButtonClick;
    }

    void OnEnable()
    {
        // OnDisable undoes the pause and removes the last PanelAction entry rather than this
        // specific one, so the entry removed matches this panel only if panels close in reverse
        // order of opening.
        UiDepth.self.SetPanelDepthOrder(gameObject);
        TimeScale.SetPause(true);
        UiMgr.self.PanelAction.Add(() =>
        {
            exitPanel();
        });

        repairRoleAni.gameObject.SetActive(false);
        beRepairRoleAni = false;

        GamePanel.self.SetJoySticMove();

        // This coroutine starts inside openPanel's SetActive call, before ShowDetials hides both
        // button groups. Its delay makes the reveal come after that hiding.
        StartCoroutine(ShowBtn());
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        TimeScale.SetPause(false);
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            // Drops the exit action added in OnEnable.
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }

        // Resetting these here limits the free-repair flag and the repair mode to a single
        // opening.
        beRepairFree = false;
        beSupplyRepair = false;
    }

    void Update()
    {
        if (initAni)
        {
            AnimatorStateInfo stateInfo = BgAni.GetCurrentAnimatorStateInfo(0);
            // normalizedTime reaches 1 when the current state on layer 0 finishes its first
            // play-through.
            if (stateInfo.normalizedTime >= 1.0f)
            {
                initAni = false;
            }
        }

        if (beRepairRoleAni)
        {
            if (repairRoleAni.gameObject.activeSelf)
            {
                AnimatorStateInfo stateInfo = repairRoleAni.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.normalizedTime >= 1.0f)
                {
                    beRepairRoleAni = false;
                    repairRoleAni.gameObject.SetActive(false);
                    SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Repair);
                    exitPanel();
                }
            }
        }
    }

    private IEnumerator ShowBtn()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(0.8f));
        btnBack.gameObject.SetActive(true);

        if (beSupplyRepair)
        {
            BtnRepairTF.gameObject.SetActive(true);

            if (beRepairFree)
            {
                // Points the teaching finger at the repair button again now that it is visible;
                // openPanel set it once before the button was shown.
                PanelTeach.GetPanel().SetFreeTeach(btnRepair.transform, Vector3.zero, true, TeachFingerDic.F_RightDown);
            }
        }
        else
        {
            BtnBuyTF.gameObject.SetActive(true);
        }
    }

    private void openPanel()
    {
        // CheckBuyRole also fills buyRoleType, buyRoleI and buyRolePayItem, which ShowDetials and
        // BtnBuy later rely on.
        beSupplyRepair = CheckRepairRole();
        bool beBuyRole = CheckBuyRole();

        if (!beSupplyRepair && !beBuyRole)
        {
            return;
        }

        if (beBuyRole)
        {
            beSupplyRepair = false;
        }
        BeHasRepairFree = PlayerPrefs.GetInt("BeHasRepairFree", 0) == 1 ? true : false;
        // The free repair is claimed and saved as soon as the panel opens with a repair offer,
        // even if the player never taps repair.
        if (!BeHasRepairFree && beSupplyRepair)
        {
            BeHasRepairFree = true;
            beRepairFree = true;
            PlayerPrefs.SetInt("BeHasRepairFree", BeHasRepairFree == true ? 1 : 0);
        }

        if (beRepairFree)
        {
            PanelTeach.GetPanel().SetFreeTeach(btnRepair.transform, Vector3.zero, true, TeachFingerDic.F_RightDown);
        }

        // Activating runs OnEnable, and with it the delayed button reveal, before ShowDetials lays
        // out the content.
        gameObject.SetActive(true);
        ShowDetials();
        initAni = true;
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Down);
    }

    private void exitPanel()
    {
        gameObject.SetActive(false);
        PanelTeach.GetPanel().SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightDown);
    }

    private void ShowDetials()
    {
        HideTransform();

        int isType = 0;
        if (beSupplyRepair)
        {
            // Hp ratios of both roles; for example player 300/1000 = 0.3 and car 800/1000 = 0.8.
            // The lower ratio picks the sprite, here the player's.
            float scale1 = 1.0f * Data.self.CurPlayer.curHp / Data.self._savePlayers[Data.self.curPlayerI].MaxHp;
            float scale2 = 1.0f * FollowC.self.curHp / Data.self._saveCar[Data.self.curCarI].MaxHp;

            if (scale1 < scale2)
            {
                isType = Data.self.curPlayerI;
                ShowSupplyItem.sprite = SupplyItemIMGs[Data.self.curPlayerI];
            }
            else
            {
                isType = Data.self.curCarI + 6;
                ShowSupplyItem.sprite = SupplyItemIMGs[6 + Data.self.curCarI];
            }

            // The average sets the coin price: (0.3 + 0.8) / 2 = 0.55 is not below 0.5, so the
            // price is 3000. Any average below 0.5 costs 5000.
            float scale = (scale1 + scale2) / 2;

            repairCostNum = (scale < 0.5f) ? 5000 : 3000;
        }
        else
        {
            // Purchase offers use the same index scheme as repair: 0 plus the role index for
            // T_Sheep, and 6 plus the role index otherwise.
            isType = ((int)buyRoleType == (int)RoleType.T_Sheep ? 0 : 6) + buyRoleI;
            ShowSupplyItem.sprite = SupplyItemIMGs[isType];
        }
        // Highlight choice by index: 4 uses the first, 5, 6 and 11 the second, 1 the third, and
        // any other the fourth. It is skipped entirely when there are fewer than four entries.
        if (roleLightAni.Length >= 4)
        {
            if (isType == 4)
            {
                if (roleLightAni[0])
                    roleLightAni[0].gameObject.SetActive(true);
            }
            else if (isType == 5 || isType == 6 || isType == 11)//电锯两个小兵
            {
                if (roleLightAni[1])
                    roleLightAni[1].gameObject.SetActive(true);
            }
            else if (isType == 1)
            {
                if (roleLightAni[2])
                    roleLightAni[2].gameObject.SetActive(true);
            }
            else
            {
                if (roleLightAni[3])
                    roleLightAni[3].gameObject.SetActive(true);
            }
        }

        // Reward tip chosen by wave: up to wave 10 without car 1 owned shows tip 1, waves 11 to 20
        // without sheep role 3 owned show tip 2, and everything else shows tip 0.
        if (EndLessModeMgr.Instance.waveNum <= 10 && !GameDataSave.BeHas(RoleType.T_Car, 1))
        {
            RewardTipWords[1].gameObject.SetActive(true);
        }
        else if (EndLessModeMgr.Instance.waveNum <= 20 && EndLessModeMgr.Instance.waveNum > 10 && !GameDataSave.BeHas(RoleType.T_Sheep, 3))
        {
            RewardTipWords[2].gameObject.SetActive(true);
        }
        else
        {
            RewardTipWords[0].gameObject.SetActive(true);
        }

        if (beSupplyRepair)
        {
            ShowRepairWord.SetActive(true);
            if (beRepairFree)
            {
                RepairTX[0].text = "装备破损，全部修复至满耐久？";
                RepairTX[0].gameObject.SetActive(true);
                RepairTX[1].gameObject.SetActive(true);
            }
            else
            {
                RepairTX[2].gameObject.SetActive(true);
                RepairTX[2].text = "装备破损，是否花费" + repairCostNum + "金币，全部修复至满耐久？";
            }
        }
        else
        {
            ShowBuyWord.SetActive(true);
            string roleName = LItemManager.Instance.GetItem(ItemID.GetRoleItemID(buyRoleType, buyRoleI)).name;
            if (BuyTX[0])
            {
                BuyTX[0].text = roleName + "，仅需" + buyRolePayItem.priceInRMB + "元哦！";
            }
            if (BuyTX[1])
            {
                BuyTX[1].text = roleName + "，超强助战！";
            }
        }

        // The cost button receives the RMB price cast to int, so any fractional part is truncated.
        if (!beSupplyRepair)
            btnBuyCost.SetShowCost(ItemEnum.RMB, (int)buyRolePayItem.priceInRMB, string.Empty);
    }

    /// <summary>
    /// Hides every optional element so that ShowDetials can enable only what the current offer
    /// needs.
    /// </summary>
    private void HideTransform()
    {
        for (int i = 0; i < RewardTipWords.Length; i++)
        {
            RewardTipWords[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < RepairTX.Length; i++)
        {
            RepairTX[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < roleLightAni.Length; i++)
        {
            if (roleLightAni[i])
                roleLightAni[i].gameObject.SetActive(false);
        }
        BtnRepairTF.gameObject.SetActive(false);
        BtnBuyTF.gameObject.SetActive(false);
        ShowBuyWord.SetActive(false);
        ShowRepairWord.SetActive(false);
    }

    private void OnButtonClick(GameObject go)
    {
        // Clicks during the intro or repair animation are dropped without a sound.
        if (initAni || beRepairRoleAni)
        {
            return;
        }

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnRepair.gameObject)
        {
            BtnRepair();
        }
        else if (go == btnBuy.gameObject || go == btnGet.gameObject)
        {
            BtnBuy();
        }
        else if (go == btnBack.gameObject)
        {
            exitPanel();
        }
    }

    void BtnBuy()
    {
        // The role swap and the closing happen only inside the callback passed to
        // unLockGameRoleBuy, so the panel stays open until that callback runs.
        Data.self.unLockGameRoleBuy(buyRoleType, buyRoleI, () =>
        {
            if (BeChangeBuyRole)
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_BuyChange);
                Data.self.UpdateGamePlayRoleHp();

                if (buyRoleType == RoleType.T_Sheep)
                {
                    // The old player is destroyed, and its replacement is placed at the same
                    // position.
                    Vector3 oldPos = Data.self.CurPlayer.transform.position;
                    Destroy(Data.self.CurPlayer.gameObject);

                    // For the last player index, a prepared tryGameObj is activated instead of a
                    // new instance. The reference is then cleared so it is used only once.
                    if (GamePlayers.self.tryGameObj && buyRoleI == Data.MaxPlayer - 1)
                    {
                        GamePlayers.self.tryGameObj.SetActive(true);
                        Data.self.CurPlayer = GamePlayers.self.tryGameObj.GetComponent<Player_CarAndRobot>().playerCar;
                        GamePlayers.self.tryGameObj = null;
                        Data.self.CurPlayer.myTF.position = oldPos;
                        if (GamePanel.self.transformBar)
                        {
                            GamePanel.self.transformBar.SetTransformBar();
                        }
                    }
                    else
                    {
                        Instantiate(GamePlayers.self.players[buyRoleI], oldPos, Quaternion.identity);
                    }

                    // The camera, FollowC.self and skill cooldowns are then pointed at
                    // Data.self.CurPlayer.
                    Data.self.curPlayerI = buyRoleI;

                    if (GamePanel.self.transformBar)
                    {
                        GamePanel.self.transformBar.SetTransformBar();
                    }
                    CameraMgr.self.SetFollowTarget(Data.self.CurPlayer.transform);
                    FollowC.self.SetPlayerTarget(Data.self.CurPlayer);
                    GamePanel.self.GetSkillCD();
                    if (Data.self.ChangeRoleAni)
                    {
                        Data.self.objectPool.SetSpawn(Data.self.ChangeRoleAni, Data.self.CurPlayer.myTF.position, Quaternion.identity, Data.self.CurPlayer.myTF);
                    }
                }
                else
                {
                    // Replaces the FollowC.self object with the bought car prefab at its old
                    // position.
                    Vector3 oldPos = FollowC.self.myTF.position;
                    Destroy(FollowC.self.gameObject);
                    Instantiate(GamePlayers.self.cars[buyRoleI], oldPos, Quaternion.identity);
                    FollowC.self.myTF.position = oldPos;
                    Data.self.curCarI = buyRoleI;
                    GamePanel.self.GetSkillCD();
                    if (Data.self.ChangeRoleAni)
                    {
                        Data.self.objectPool.SetSpawn(Data.self.ChangeRoleAni, FollowC.self.myTF.position, Quaternion.identity, FollowC.self.myTF);
                    }
                }
            }
            exitPanel();
        }, null);
    }

    /// <summary>
    /// 修复
    /// </summary>
    public void BtnRepair()
    {
        // The free repair skips the coin charge; otherwise UseItem must succeed in spending
        // repairCostNum coins.
        if (beRepairFree || LItemManager.Instance.UseItem((int)ItemEnum.Coin, repairCostNum, LogData.Get(LPayReason.Use, 101, (int)ItemEnum.Hp, -1)))
        {
            PanelTeach.GetPanel().SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightUp);
            // Both roles are filled to their saved max hp, whichever one prompted the offer.
            Data.self.CurPlayer.curHp = (int)Data.self._savePlayers[Data.self.curPlayerI].MaxHp;
            FollowC.self.curHp = (int)Data.self._saveCar[Data.self.curCarI].MaxHp;
            Data.self.UpdateGamePlayRoleHp();

            // The save happens before the hp displays are reset.
            Data.self.SetSaveData();

            Data.self.CurPlayer.SetHpInit(false);
            FollowC.self.SetHpInit();

            // Closing is left to Update, which waits for this animation to finish.
            beRepairRoleAni = true;
            repairRoleAni.gameObject.SetActive(true);

            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Ani);
            if (Data.self.RepairAni)
            {
                Data.self.objectPool.SetSpawn(Data.self.RepairAni, Data.self.CurPlayer.myTF.position, Quaternion.identity, Data.self.CurPlayer.myTF);
            }

            if (Data.self.RepairAni)
            {
                Data.self.objectPool.SetSpawn(Data.self.RepairAni, FollowC.self.myTF.position, Quaternion.identity, FollowC.self.myTF);
            }
        }
        else
        {
            if (Data.self.CheckSpecialUser())
            {
                PanelGiftNoNormal.OpenPanel(115, RoleType.T_Sheep);
            }
            else
            {
                int curCount = repairCostNum - LItemManager.Instance.GetItem((int)ItemEnum.Coin).Count;
                ItemEnum payItemEnum = Data.self.GetPayChargeID((int)ItemEnum.Coin, curCount);
                // The top-up panel opens with the fixed Coin_200000 item.
                PanelRMBTips.OpenPanel(ItemEnum.Coin_200000, 101);
            }
        }
    }

    private bool CheckRepairRole()
    {
        // Repair is offered when either role is below its saved max hp; a full player with the car
        // at 800/1000 still returns true.
        if (Data.self.CurPlayer.curHp >= Data.self._savePlayers[Data.self.curPlayerI].MaxHp
            && FollowC.self.curHp >= Data.self._saveCar[Data.self.curCarI].MaxHp)
        {
            return false;
        }
        return true;
    }

    private bool CheckBuyRole()
    {
        // No purchase offer appears unless AldeniaManager's beStationBuy is set.
        if (!AldeniaManager.GetInstance.beStationBuy)
            return false;
        for (int i = 0; i < supplyRoleList.Length; i++)
        {
            // Only roles the player owns none of are offered, and the first matching entry wins.
            if (LItemManager.Instance.GetItem((int)supplyRoleList[i].itemEnum).Count <= 0)
            {
                if (EndLessModeMgr.Instance.waveNum == supplyRoleList[i].waveBaseNum + supplyRoleList[i].waveFlag * 4
                    || EndLessModeMgr.Instance.waveNum == supplyRoleList[i].waveBaseNum)
                {
                    Role role = ItemID.GetRole((int)supplyRoleList[i].itemEnum);
                    // A negative roleI skips this entry, and the search continues with the next
                    // one.
                    if (role.roleI >= 0)
                    {
                        buyRoleType = role.roleType;
                        buyRoleI = role.roleI;
                        buyRolePayItem = PaymentConfig.GetPayConfigItem((int)supplyRoleList[i].itemEnum, DealPayReason.Shop);
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
