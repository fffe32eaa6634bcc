/*
 * Keeps the game's shared runtime state in one MonoBehaviour that lasts across scene loads: layer
 * masks, the current player and car, live enemy lists, per-role HP slots and a few flags stored in
 * PlayerPrefs. Awake publishes the instance through self and builds the save slots and masks.
 * Start hooks the item-count event, may wipe PlayerPrefs, and then loads. The buy and upgrade
 * methods first try to spend items through LItemManager. If that fails, they open a charge panel
 * whose callback tries the spend again. They record the result through GameDataSave and refresh
 * any open panels through ShowUpdateUI. The class also provides a click throttle, waits in
 * unscaled time, enemy queries and a dictionary of flag enemies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 游戏中的数据
/// </summary>
public class Data : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read by other code and by this class's own methods, so it is null until
    /// this component has awoken.
    /// </summary>
    public static Data self;
    /// <summary>
    /// These sizes are read by the field initializers of the save arrays when the instance is
    /// created, so changing them later does not resize existing arrays.
    /// </summary>
    public static int MaxPlayer = 6;
    public static int MaxCar = 6;
    public static int MaxRabbit = 6;
    [NonSerialized]
    public int selectChapterI;
    [NonSerialized]
    public int ChapterMaxNum = 25;
    [NonSerialized]
    public int[] chapterStars;
    public Pool objectPool;
    public Pool uiPool;
    public Pool pathPool;
    [Tooltip("对象出屏销毁范围（x:距离屏幕上边，y:距离屏幕底部，z:距离屏幕左侧，w:距离屏幕右侧）")]
    public Vector4 ObjOutCameraRectV4 = new Vector4(30, -30, -10, 30);
    public GameObject uiHurtNumObj;
    public GameObject uiCriticalHurtNumObj;
    public GameObject BiontHpObj;
    public GameObject PlayerDialogue;
    public GameObject HpAddEffect;
    public GameObject RepairAni;
    public GameObject ChangeRoleAni;
    public Transform[] UiRole_Tank;
    public Transform[] UiRole_Plane;
    [NonSerialized]
    public int playerLayer, enemyLayer, sceneLayer;
    [NonSerialized]
    public LayerMask enemyLayerMask, sceneLayerMask, playerLayerMask;
    [NonSerialized]
    public int RabbitLayer;
    [NonSerialized]
    public LayerMask RabbitLayerMask;
    [NonSerialized]
    public ObscuredBool beGiftYSQPayment;
    [NonSerialized]
    public int saveGiftYSQPassChapter;//记录购买超值礼包时通的关卡
    [NonSerialized]
    public int saveGetGiftYSQFree;//是否领取过超值礼包里的赠品

    /// <summary>
    /// Indexed by role index in UpdateLvRoleHp, in parallel with _savePlayers, _saveCar and
    /// _saveRabbit.
    /// </summary>
    public PlayerProperty[] PlayerPropertys, CarPropertys, RabbitPropertys;
    [NonSerialized]
    public bool isGameWin, isGameOver;
    [NonSerialized]
    public int curPlayerI, curCarI;
    [NonSerialized]
    public int[] endLessRewardItemData = new int[3];
    [NonSerialized]
    public int curReviveNum;
    public float curAttakEnemyNum, curAttackBossNum;
    public bool isAttackMode;
    [NonSerialized]
    public float passGameUseTime;//通关花费的时间
    [NonSerialized]
    public bool beChangeRole1, beChangeRole2;
    [NonSerialized]
    public bool beBtnDisable;
    public bool BeBtnDisable
    {
        get { return beBtnDisable; }
        set { beBtnDisable = value; }
    }

    [NonSerialized]
    public bool beLogin360;
    [NonSerialized]
    public bool beFlyModel;
    public bool endlessMode;
    public bool beGameRunning;
    [NonSerialized]
    public bool IsPlayerInSkill;
    [NonSerialized]
    public bool isNonShowHpTF;
    [NonSerialized]
    public int EnterEndLessModelNum;
    [NonSerialized]
    public bool beEndLessBoss;
    [NonSerialized]
    public int EndLessBossWave;
    /// <summary>
    /// The true default only lasts until SetLoadData runs. With no stored key it reads 0 and
    /// becomes false.
    /// </summary>
    [NonSerialized]
    public bool isSimulateSpecialUser = true;

    private Player curPlayer;
    /// <summary>
    /// CreatNewPlane replaces this with the car-side Player of the newly spawned vehicle.
    /// </summary>
    public Player CurPlayer
    {
        get { return curPlayer; }
        set { curPlayer = value; }
    }



    /// <summary>
    /// UpdateGamePlayRoleHp reads this; when it is null, the current car's saved HP is set to 0.
    /// </summary>
    public Vehicle CurCar;

    public GameObject CoinEffectObj;

    [NonSerialized]
    public bool BeBossComeCamera;
    [NonSerialized]
    public bool BeRabbitComeCamera;
    [NonSerialized]
    public StartPoint curStartPoint;

    public bool isDirectStart;

    [NonSerialized]
    public bool beUsePropDerisAdd;
    [NonSerialized]
    public bool beUsePropCoinAdd;
    [NonSerialized]
    public bool beUsePropTimeAdd;

    /// <summary>
    /// setAllEnemyDead, SetEnemyTarget and GetEnemyByType walk these lists. GetEnemyByType casts
    /// each matching entry to Enemy.
    /// </summary>
    public List<Biont> curGroundEnemyBionts = new List<Biont>();
    public List<Biont> curSkyEnemyBionts = new List<Biont>();

    public List<Biont> curCages = new List<Biont>();

    /// <summary>
    /// Keyed by flag number. setFlagMonster keeps the first enemy registered for a key and ignores
    /// later ones.
    /// </summary>
    private Dictionary<int, EnemyFlag> d_FlagMonster = new Dictionary<int, EnemyFlag>();

    public bool isOnBoard;

    public GameObject winCamera;
    public GameObject summonEffect;

    //save game data
    [NonSerialized]
    public SavePlayer[] _savePlayers = new SavePlayer[MaxPlayer];
    [NonSerialized]
    public SavePlayer[] _saveCar = new SavePlayer[MaxCar];
    [NonSerialized]
    public SavePlayer[] _saveRabbit = new SavePlayer[MaxRabbit];

    [NonSerialized]
    public int curFlagNum;
    public GameObject[] deadLines;

    /// <summary>
    /// Assigns self before anything else so that later code can reach this instance. chapterStars
    /// is sized from ChapterMaxNum, which is 25 because the field is not serialized.
    /// </summary>
    void Awake()
    {
        self = this;
        chapterStars = new int[ChapterMaxNum];

        // Keeps this object, with all the state above, alive when scenes change.
        DontDestroyOnLoad(gameObject);

        // Fills every slot so that UpdateLvRoleHp and UpdateGamePlayRoleHp never meet a null
        // entry.
        for (int i = 0; i < _savePlayers.Length; i++)
        {
            _savePlayers[i] = new SavePlayer();
        }

        for (int i = 0; i < _saveCar.Length; i++)
        {
            _saveCar[i] = new SavePlayer();
        }

        for (int i = 0; i < _saveRabbit.Length; ++i)
        {
            _saveRabbit[i] = new SavePlayer();
        }

        playerLayer = LayerMask.NameToLayer("Player");
        enemyLayer = LayerMask.NameToLayer("Enemy");
        sceneLayer = LayerMask.NameToLayer("Scene");
        RabbitLayer = LayerMask.NameToLayer("Rabbit");

        // Shifts one bit to the layer's position; for example, a layer index of 9 gives a mask
        // value of 512.
        sceneLayerMask = 1 << sceneLayer;
        enemyLayerMask = 1 << enemyLayer;
        playerLayerMask = 1 << playerLayer;
        RabbitLayerMask = 1 << RabbitLayer;
    }

    public delegate void ItemChange();

    /// <summary>
    /// Raised by ItemChangedEvent after a nonzero change to money, debris or energy.
    /// </summary>
    public event ItemChange ItemChangedHandler;

    /// <summary>
    /// The wipe runs before SetLoadData, so when InitSet asks for it, loading reads only the
    /// defaults.
    /// </summary>
    void Start()
    {
        RegisterItemCountChanged(ItemChangedEvent);

        if (InitSet.self != null && InitSet.self.beClearAllData)
        {
            PlayerPrefs.DeleteAll();
        }
        SetLoadData();
    }

    /// <summary>
    /// Writes the same keys that SetLoadData reads, with bools stored as 1 or 0; login-panel and
    /// teaching data are saved by their own classes.
    /// </summary>
    public void SetSaveData()
    {
        PlayerPrefs.SetInt("selectChapterI", selectChapterI);
        PlayerPrefs.SetInt("curPlayerI", curPlayerI);
        PlayerPrefs.SetInt("curFollowCI", curCarI);
        PanelSevenLogin.saveSevenLoginData();
        PlayerPrefs.SetInt("beGiftYSQPayment", beGiftYSQPayment ? 1 : 0);
        PlayerPrefs.SetInt("saveGiftYSQPassChapter", saveGiftYSQPassChapter);
        PlayerPrefs.SetInt("saveGetGiftYSQFree", saveGetGiftYSQFree);
        TeachMgr.SaveTeachItemTimes();
        PlayerPrefs.SetInt("beLogin360", beLogin360 ? 1 : 0);
        PlayerPrefs.SetInt("isSimulateSpecialUser", isSimulateSpecialUser ? 1 : 0);
    }

    /// <summary>
    /// Every integer defaults to 0 when its key is missing, and every bool becomes true only for a
    /// stored 1.
    /// </summary>
    public void SetLoadData()
    {
        selectChapterI = PlayerPrefs.GetInt("selectChapterI", 0);
        curPlayerI = PlayerPrefs.GetInt("curPlayerI", 0);
        curCarI = PlayerPrefs.GetInt("curFollowCI", 0);
        PanelSevenLogin.getSevelLoginData();
        PanelOnlineReward.getOnlineRewardData();
        beGiftYSQPayment = (PlayerPrefs.GetInt("beGiftYSQPayment", 0) == 1 ? true : false);
        saveGiftYSQPassChapter = PlayerPrefs.GetInt("saveGiftYSQPassChapter", 0);
        saveGetGiftYSQFree = PlayerPrefs.GetInt("saveGetGiftYSQFree", 0);
        TeachMgr.GetTeachItemTimes();
        beLogin360 = (PlayerPrefs.GetInt("beLogin360", 0) == 1 ? true : false);
        isSimulateSpecialUser = (PlayerPrefs.GetInt("isSimulateSpecialUser", 0) == 1 ? true : false);
    }

    [Serializable]
    public class PlayerProperty
    {
        public ObscuredInt BaseHp, HpAddWithLevel, BaseDamage, DamageAddWithLevel, ColliderDamage, ColliderDamageAddWithLevel;

        public ObscuredFloat MinDamagePercent, MaxDamagePercent;

        public ObscuredInt MaxAngry, AngleAddWithCombo;

        [Serializable]
        public class SkillProperty
        {
            public ObscuredFloat SkillCD;          //技能CD

            public AudioClip SkillAudioClip;      //技能语音
        }

        public SkillProperty[] SkillPropertys;

        public ObscuredInt HpAddWithLevel2, DamageAddWithLevel2, ColliderDamageAddWithLevel2;

        public ObscuredFloat SummonCdBase, SummonCdAddWithLevel1, SummonCdAddWithLevel2;

    }

    [Serializable]
    public class SavePlayer
    {
        public ObscuredInt Hp, MaxHp,beTry;

    }


    /// <summary>
    /// Money maps to Coin_200000, or to Coin_60000 when the amount needed is under 60000. Any other
    /// currency maps to RMB_98. For example, needing 45000 money gives Coin_60000, and needing
    /// 60000 gives Coin_200000.
    /// </summary>
    public ItemEnum GetPayChargeID(int payItemID,int needNum)
    {
        ItemEnum ie = (payItemID == (int)ItemEnum.Money) ? ItemEnum.Coin_200000 : ItemEnum.RMB_98;
        if (ie == ItemEnum.Coin_200000 && needNum < 60000)
        {
            ie = ItemEnum.Coin_60000;
        }
        return ie;
    }
    /// <summary>
    /// 解锁游戏角色 并扣除货币
    /// </summary>
    /// <param name="roleType">角色类型</param>
    /// <param name="roleI">解锁角色id</param>
    /// <param name="successAction">解锁成功回调</param>
    /// <param name="failAction">解锁失败回调</param>
    public void unLockGameRoleBuy(RoleType roleType, int roleI, Action successAction, Action failAction)
    {
        // The cost data decides whether the unlock is a direct charge or an item spend.
        RoleCost cost = RoleDataConfig.self.GetUnLockCost(roleType, roleI);

        ItemEnum costItemId = cost.buyRoleCost.costItemEnum;//具体物品id
        int costnums = cost.buyRoleCost.costNum;//具体物品数量

        int itemid = ItemID.GetRoleItemID(roleType, roleI);
        // For an RMB cost, the role is granted only when the charge returns PAY_OK; any other
        // result does nothing here.
        if (costItemId == ItemEnum.RMB)
        {
            Payment.GetInstance.CallBuyItemCharge(itemid, delegate (PayResult payResult, int num, int payType)
            {
                //支付成功
                if (payResult.code == PayResultCode.PAY_OK)
                {
                    GameDataSave.BuyRole(roleType, roleI);
                    if (successAction != null) successAction();
                }
            }, (int)cost.buyRoleCost.buyItemId, 1);
        }
        else
        {
            // This is the shortfall, measured before the spend attempt. For example, a cost of
            // 50000 with 20000 held gives 30000, which GetPayChargeID turns into Coin_60000.
            int count = costnums - LItemManager.Instance.GetItem((int)costItemId).Count;
            if (LItemManager.Instance.UseItem((int)costItemId, costnums, LogData.Get(LPayReason.BUY, itemid,1,-1)))
            {
                GameDataSave.BuyRole(roleType, roleI);
                if (successAction != null) successAction();
            }
            else
            {
                ItemEnum ie = GetPayChargeID((int)costItemId, count);
                // Special users see the gift panel; everyone else sees the RMB tips panel. Both
                // paths retry the same UseItem call inside their callback.
                if (self.CheckSpecialUser())
                {
                    PanelGiftNoNormal.OpenPanel(ie, RoleType.T_Sheep, 0, delegate ()
                    {
                        if (LItemManager.Instance.UseItem((int)costItemId, costnums, LogData.Get(LPayReason.BUY, itemid, 1, -1)))
                        {
                            GameDataSave.BuyRole(roleType, roleI);
                        }
                        if (successAction != null) successAction();
                    });
                }
                else
                {
                    PanelRMBTips.OpenPanel(ie, itemid, delegate (PayResultCode payResule)
                    {
                        if (payResule == PayResultCode.PAY_OK)
                        {
                            if (LItemManager.Instance.UseItem((int)costItemId, costnums, LogData.Get(LPayReason.BUY, itemid, 1, -1)))
                            {
                                GameDataSave.BuyRole(roleType, roleI);
                            }
                            if (successAction != null) successAction();
                        }
                    });
                }
            }
        }
    }
    /// <summary>
    /// 升级角色 消耗道具
    /// </summary>
    /// <param name="roleType">角色类型</param>
    /// <param name="roleI">角色ID</param>
    /// <param name="beFree">是否是免费升级</param>
    /// <param name="successAction">升级成功回调</param>
    /// <param name="failAction">升级失败回调</param>
    public void upLVGameRoleBuy(RoleType roleType, int roleI, bool beFree, Action successAction, Action failAction)
    {
        // When beFree is true, the || skips UseItem, so the level goes up with nothing spent.
        CostDatas cost = RoleDataConfig.self.GetUpLvCost(roleType, roleI);

        ItemEnum costItemId = cost.costItemEnum;//具体物品id
        int costnums = cost.costNum;//具体物品数量

        int itemid = ItemID.GetRoleItemID(roleType, roleI);
        if (beFree || LItemManager.Instance.UseItem((int)costItemId, costnums, LogData.Get(LPayReason.ShengJiXiaoHao, itemid, 1, -1)))
        {
            UPRoleLv(roleType, roleI);
            if (successAction != null) successAction();
        }
        else
        {
            // Checks by enum order: a cost item between Debris1 and SilverKey_30000, or between
            // Deage1 and Energy_8000, opens PanelDadgeTips instead of a charge panel. This only
            // holds while ItemEnum keeps that order.
            if (((int)costItemId <= (int)ItemEnum.SilverKey_30000 && (int)costItemId >= (int)ItemEnum.Debris1)
                ||
                ((int)costItemId <= (int)ItemEnum.Energy_8000 && (int)costItemId >= (int)ItemEnum.Deage1))
            {
                PanelDadgeTips.OpenPanel((int)costItemId, costnums, delegate ()
                {
                    if (LItemManager.Instance.UseItem((int)costItemId, costnums, LogData.Get(LPayReason.ShengJiXiaoHao, itemid, 1, -1)))
                    {
                        UPRoleLv(roleType, roleI);
                        if (successAction != null) successAction();
                    }
                });
            }
            else
            {
                // Same shortfall calculation and charge-item choice as in unLockGameRoleBuy.
                int count = costnums - LItemManager.Instance.GetItem((int)costItemId).Count;
                ItemEnum ie = GetPayChargeID((int)costItemId, count);
                if (self.CheckSpecialUser())
                {
                    PanelGiftNoNormal.OpenPanel(ie, RoleType.T_Sheep, 0, delegate ()
                    {
                        if (LItemManager.Instance.UseItem((int)costItemId, costnums, LogData.Get(LPayReason.ShengJiXiaoHao, itemid, 1, -1)))
                        {
                            UPRoleLv(roleType, roleI);
                            if (successAction != null) successAction();
                        }
                    });
                }
                else
                {
                    PanelRMBTips.OpenPanel(ie, itemid, delegate (PayResultCode payResule)
                    {
                        if (payResule == PayResultCode.PAY_OK)
                        {
                            if (LItemManager.Instance.UseItem((int)costItemId, costnums, LogData.Get(LPayReason.ShengJiXiaoHao, itemid, 1, -1)))
                            {
                                UPRoleLv(roleType, roleI);
                                if (successAction != null) successAction();
                            }
                        }
                    });
                }
            }
        }
    }


    /// <summary>
    /// 角色直接升到满级 并扣除货币
    /// </summary>
    /// <param name="roleType">角色类型</param>
    /// <param name="roleI">角色id</param>
    /// <param name="successAction">成功回调</param>
    /// <param name="failAction">失败回调</param>
    public void maxLVGameRoleBuy(RoleType roleType, int roleI, Action successAction, Action failAction)
    {
        // Charges a fixed payment id with the role's item id, and jumps the role to its maximum
        // level only on PAY_OK.
        int itemid = ItemID.GetRoleItemID(roleType, roleI);
        Payment.GetInstance.CallBuyItemCharge(113, delegate (PayResult payResult, int num, int payType)
        {
            //支付成功
            if (payResult.code == PayResultCode.PAY_OK)
            {
                UPRoleLv(roleType, roleI, true);
                if (successAction != null) successAction();
            }
        }, itemid, 1);
    }
    /// <summary>
    /// 角色升级
    /// </summary>
    /// <param name="roleType">角色类型</param>
    /// <param name="roleI">角色ID</param>
    /// <param name="beMax">是否直接升到满级</param>
    public void UPRoleLv(RoleType roleType, int roleI, bool beMax = false)
    {
        if (!beMax)
        {
            GameDataSave.AddLevel(roleType, roleI);
        }
        else
        {
            GameDataSave.AddMaxLevel(roleType, roleI);
        }
        UpdateLvRoleHp(roleType, roleI, true);
        ShowUpdateUI();
    }

    /// <summary>
    /// Each panel refreshes only while it is active, and when several are open, all of them
    /// refresh.
    /// </summary>
    public void ShowUpdateUI()
    {
        if (PanelSelectTank.bePanelActive())
        {
            PanelSelectTank.self.showDetials(false, 0);
        }
        if (PanelTankUpdate.bePanelActive())
        {
            PanelTankUpdate.self.showDetials(true);
        }
        if (PanelSelectPlane.bePanelActive())
        {
            PanelSelectPlane.self.showDetials(false, 0);
        }
        if (PanelPlaneUpdate.bePanelActive())
        {
            PanelPlaneUpdate.self.showDetials(true);
        }
        if (PanelUpdate.bePanelActive())
        {
            PanelUpdate.self.showDetials();
        }
        if (PanelGameSuccess.bePanelActive())
        {
            PanelGameSuccess.self.pushControl.showPushDetails();
        }
        if (PanelGameFail.bePanelActive())
        {
            PanelGameFail.self.pushControl.showPushDetails();
        }
        if (PanelSelectMember.bePanelActive())
        {
            PanelSelectMember.self.showDetials(true);
        }
        if (PanelLevelGoal.bePanelActive())
        {
            PanelLevelGoal.self.goalPush.ChangePushRole();
        }
    }

    /// <summary>
    /// Starts from the player arrays and switches to the car or rabbit arrays by type; any other
    /// type uses the player slot.
    /// </summary>
    public void UpdateLvRoleHp(RoleType roleType, int roleI, bool beUpLv)
    {
        Data.PlayerProperty pp = PlayerPropertys[roleI];
        Data.SavePlayer sp = _savePlayers[roleI];

        if (roleType == RoleType.T_Car)
        {
            pp = CarPropertys[roleI];
            sp = _saveCar[roleI];
        }
        else if (roleType == RoleType.T_Rabbit)
        {
            pp = RabbitPropertys[roleI];
            sp = _saveRabbit[roleI];
        }

        // Keeps the old maximum so that damage already taken carries over to the new maximum.
        int Hp = sp.MaxHp;
        int newLv = GameDataSave.GetLevel(roleType, roleI);
        sp.MaxHp = GameDataSave.GetRoleMaxHp(roleType, roleI, newLv);
        // At level 1, HP is filled to the new maximum. Otherwise it grows by the rise in maximum:
        // a maximum going from 100 to 120 with 70 HP gives 90 HP.
        if (GameDataSave.GetLevel(roleType, roleI) == 1)
        {
            sp.Hp = sp.MaxHp;
        }
        else
        {
            sp.Hp += (sp.MaxHp - Hp);
            if (beUpLv)
            {
                // Plays the level-up animation only when beUpLv is set, and passes true when the
                // new level is 11.
                UiMgr.self.panelShowTips.ShowRoleUpLvAni(GameDataSave.GetLevel(roleType, roleI) == 11);//升级相关
            }
        }
        GameDataSave.SaveRoleProperty();
    }

    /// <summary>
    /// 通关后更新血量
    /// </summary>
    public void UpdateGamePlayRoleHp()
    {
        if (GameDataSave.BeHas(RoleType.T_Sheep, curPlayerI))
        {
            _savePlayers[curPlayerI].Hp = _savePlayers[curPlayerI].MaxHp;
        }
        if (GameDataSave.BeHas(RoleType.T_Car, curCarI))
        {
            // With no car in the scene, the saved car HP becomes 0. If the live car's id differs
            // from curCarI, the saved HP is left unchanged.
            if (CurCar == null)
            {
                _saveCar[curCarI].Hp = 0;
            }
            else if (curCarI == CurCar.id)
            {
                _saveCar[curCarI].Hp = CurCar.curHp;
                // Clamps negative live HP, so the saved value is never below 0.
                if (_saveCar[curCarI].Hp < 0)
                {
                    _saveCar[curCarI].Hp = 0;
                }
            }

        }

        GameDataSave.SaveRoleProperty();
    }

    /// <summary>
    /// 购买的是碎片或者材料
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="count"></param>
    /// <param name="successAction"></param>
    public void SetBuyDebrisOrDeage(int itemID, int count, Action successAction)
    {
        // Looks up the price for count units, paid in coin, through PaymentConfig.
        LPayItem lpi = PaymentConfig.GetPayConfigItem(itemID, count, DealPayReason.branch_Add);
        PaymentData pd = PaymentConfig.GetPayItem(lpi, PayType.Coin);
        if (LItemManager.Instance.UseItem(pd.payItemId, (int)pd.payPrice, LogData.Get(LPayReason.BUY, itemID, count, -1)))
        {
            LItemManager.Instance.AddItem(itemID, count);
            self.ShowUpdateUI();
            if (successAction != null)
            {
                successAction();
            }
        }
        else
        {
            // Chooses the charge item like GetPayChargeID does, but without the 60000 threshold,
            // so money always maps to Coin_200000.
            int ie = (int)((pd.payItemId == (int)ItemEnum.Money) ? ItemEnum.Coin_200000 : ItemEnum.RMB_98);
            if (self.CheckSpecialUser())
            {
                PanelGiftNoNormal.OpenPanel(ie, RoleType.T_Sheep, 0, delegate ()
                {
                    if (LItemManager.Instance.UseItem(pd.payItemId, (int)pd.payPrice, LogData.Get(LPayReason.BUY, itemID, 1, -1)))
                    {
                        LItemManager.Instance.AddItem(itemID, count);
                        self.ShowUpdateUI();
                        if (successAction != null) successAction();
                    }
                });
            }
            else
            {
                PanelRMBTips.OpenPanel(ie, itemID, delegate (PayResultCode payResule)
                {
                    if (payResule == PayResultCode.PAY_OK)
                    {
                        if (LItemManager.Instance.UseItem(pd.payItemId, (int)pd.payPrice, LogData.Get(LPayReason.BUY, itemID, 1, -1)))
                        {
                            LItemManager.Instance.AddItem(itemID, count);
                            self.ShowUpdateUI();
                            if (successAction != null) successAction();
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// Cleared by beCanClick and set again by delayClick after half a second of real time.
    /// </summary>
    bool CanClick = true;
    /// <summary>
    /// 是否可以点击
    /// </summary>
    /// <returns></returns>
    public bool beCanClick()
    {
        // Returns true to the first caller and false to any call during the next 0.5 real seconds.
        // Calls at 0, 0.3 and 0.6 seconds give true, false and true.
        if(!CanClick)
        {
            return false;
        }
        CanClick = false;
        StartCoroutine(delayClick());
        return true;
    }

    IEnumerator delayClick()
    {
        CanClick = false;
        yield return StartCoroutine(self.ClickDelayTime(0.5f));
        CanClick = true;
    }

    /// <summary>
    /// Polls realtimeSinceStartup every frame, so the wait still ends when timeScale is 0.
    /// </summary>
    IEnumerator ClickDelayTime(float delaytime)
    {
        float starttime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < starttime + delaytime)
        {
            yield return null;
        }
    }

    public IEnumerator GameDelayTime (float delaytime)
    {
        // WaitForSeconds uses scaled time and would not finish while the game is paused, so a zero
        // timeScale switches to a real-time wait. The choice is made once, when the wait starts.
        if(Time.timeScale == 0)
        {
            float starttime = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < starttime + delaytime)
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(delaytime);
        }
    }

    public void CreatNewPlane(int id)
    {
        // Only id 5 does anything; other ids return with no effect.
        if (id == 5)
        {
            if (CurPlayer.curType == RoleType.T_Sheep)
            {
                // Keeps the sheep object before CurPlayer is replaced, so it can be mounted into
                // the new vehicle.
                GameObject tempOldObj = CurPlayer.gameObject;

                GameObject neWobj = Instantiate(GamePlayers.self.cars[id].gameObject, CurPlayer.myTF.position, Quaternion.identity) as GameObject;
                self.CurPlayer = neWobj.GetComponent<Player_CarAndRobot>().playerCar;
                self.CurPlayer.sheep = tempOldObj.GetComponent<Sheep>();
                self.CurPlayer.sheepObj = tempOldObj;

                self.CurPlayer.isComeEnd = true;
                self.CurPlayer.IsShiYong = true;
                // The sheep rides at the vehicle's playerPos at 0.8 scale. Its body is made
                // kinematic, with no gravity and zero velocity, so physics does not pull it away.
                // Its Player script is disabled and its Sheep script is enabled.
                tempOldObj.transform.SetParent(self.CurPlayer.playerPos);
                tempOldObj.transform.localPosition = Vector3.zero;
                tempOldObj.transform.localScale = Vector3.one * 0.8f;
                Player oldplayer = tempOldObj.transform.GetComponent<Player>();
                oldplayer.thisRigidbody.useGravity = false;
                oldplayer.thisRigidbody.isKinematic = true;
                oldplayer.myTF.eulerAngles = Vector3.zero;
                oldplayer.thisRigidbody.velocity = Vector3.zero;
                oldplayer.enabled = false;
                tempOldObj.transform.GetComponent<Sheep>().enabled = true;

                neWobj.GetComponent<Player_CarAndRobot>().playerRobort.isComeEnd = true;
                neWobj.GetComponent<Player_CarAndRobot>().playerRobort.IsShiYong = true;
            }
            else//现在是飞机了 再穿飞机
            {
                // Keeps the old vehicle so that its sheep can be handed to the new vehicle before
                // the old one is destroyed.
                Player curPlayer = CurPlayer;
                GameObject neWobj = Instantiate(GamePlayers.self.cars[id].gameObject, CurPlayer.myTF.position, Quaternion.identity) as GameObject;
                self.CurPlayer = neWobj.GetComponent<Player_CarAndRobot>().playerCar;
                self.CurPlayer.IsShiYong = true;

                self.CurPlayer.sheep = curPlayer.sheep;
                self.CurPlayer.sheepObj = curPlayer.sheepObj;
                curPlayer.sheepObj.transform.SetParent(self.CurPlayer.playerPos);
                curPlayer.sheepObj.transform.localPosition = Vector3.zero;
                curPlayer.transform.localScale = Vector3.one * 0.8f;
                self.CurPlayer.isComeEnd = true;
                neWobj.GetComponent<Player_CarAndRobot>().playerRobort.isComeEnd = true;
                neWobj.GetComponent<Player_CarAndRobot>().playerRobort.IsShiYong = true;
                Destroy(curPlayer.gameObject);
            }
        }
    }

    /// <summary>
    /// Expects at least three numeric strings: type, item id and number. int.Parse throws on text
    /// that is not a number, and a shorter array throws on indexing.
    /// </summary>
    public string ShowKeyAchieve(string[] data)
    {
        int itemType = int.Parse(data[0]);
        int itemId = int.Parse(data[1]);
        int newNum = int.Parse(data[2]);
        string backStr;
        if (itemType == (int)DealPayReason.unlock_Chapter)
        {
            if (itemId == (int)ItemEnum.Money)
            {//解锁章节
                // Moves progress forward only when the new chapter is more than two past the
                // passed count. With 3 passed, 6 unlocks and 5 does not.
                if (GameDataSave.GetPassChapterI() + 2 < newNum)
                {
                    GameDataSave.AddPassChapterI(newNum);
                }
            }
            else if (itemId == -1)
            {
                GameDataSave.AddPassChapterI(ChapterMaxNum);
                newNum = ChapterMaxNum;
            }
            backStr = "解锁到第" + newNum + "关";
        }
        else
        {
            backStr = PaymentConfig.GetItemBuyBack(itemId, newNum);
        }
        return backStr;
    }

    public void setAllEnemyDead()
    {
        // Iterates over a copy, so the loop stays valid even if handling the hit changes the live
        // list. int.MaxValue damage is meant to kill any enemy.
        List<Biont> grounds = new List<Biont>(curGroundEnemyBionts);
        for (int i = 0; i < grounds.Count; i++)
        {
            if (grounds[i].GetComponent<Enemy>() != null)
            {
                grounds[i].GetComponent<Enemy>().SetReceiveAttack(int.MaxValue, Vector3.zero, false, HurtType.NON);
            }
        }
        List<Biont> sky = new List<Biont>(curSkyEnemyBionts);
        for (int i = 0; i < sky.Count; i++)
        {
            if (sky[i].GetComponent<Enemy>() != null)
            {
                sky[i].GetComponent<Enemy>().SetReceiveAttack(int.MaxValue, Vector3.zero, false, HurtType.NON);
            }
        }
    }

    /// <summary>
    /// 获取已经解锁的角色的最小id
    /// </summary>
    /// <param name="roleType"></param>
    /// <returns></returns>
    public int GetRoleILock(RoleType roleType)
    {
        if (roleType == RoleType.T_Sheep)
        {
            for (int i = 0; i < self._savePlayers.Length; ++i)
            {
                if (GameDataSave.BeHas(roleType, i))
                {
                    return i;
                }
            }
        }
        else
        {
            for (int i = 0; i < self._saveCar.Length; ++i)
            {
                if (GameDataSave.BeHas(roleType, i))
                {
                    return i;
                }
            }
        }
        return 0;
    }

    //获取到最大解锁的数量
    public int GetBestRole(RoleType roleType)
    {
        if (roleType == RoleType.T_Sheep)
        {
            for (int i = _savePlayers.Length - 1; i >= 0; --i)
            {
                if (GameDataSave.BeHas(roleType, i))
                {
                    return i;
                }
            }
        }
        else
        {
            for (int i = _saveCar.Length - 1; i >= 0; --i)
            {
                if (GameDataSave.BeHas(roleType, i))
                {
                    return i;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 储存奖励箱子
    /// </summary>
    /// <param name="flagNum"></param>
    /// <param name="enemy"></param>
    public void setFlagMonster(int flagNum, EnemyFlag enemy)
    {
        // A duplicate key is logged and ignored, so the first enemy stays registered.
        if (d_FlagMonster.ContainsKey(flagNum))
        {
            print("can not store into dic----" + d_FlagMonster[flagNum]);
            return;
        }

        d_FlagMonster.Add(flagNum, enemy);
    }

    /// <summary>
    /// 获取保护粮草的敌人
    /// </summary>
    /// <param name="flagNum"></param>
    /// <returns></returns>
    public EnemyFlag getFlagMonster(int flagNum)
    {
        if (d_FlagMonster.ContainsKey(flagNum))
        {
            return d_FlagMonster[flagNum];
        }
        return null;
    }

    /// <summary>
    /// 清空粮草字典
    /// </summary>
    public void ClearFlagMonsterDir()
    {
        curFlagNum = 0;
        d_FlagMonster.Clear();
    }

    /// <summary>
    /// Endless mode takes its level from EndLessModeMgr; otherwise it comes from the selected
    /// chapter.
    /// </summary>
    public int GetChapterLv()
    {
        if (endlessMode)
        {
            return EndLessModeMgr.Instance.curEnemyLevel;
        }
        return ChapterMgr.self.chaptersCtrl[selectChapterI].chapterLv;
    }

    /// <summary>
    /// Only ground enemies are asked to pick a target.
    /// </summary>
    public void SetEnemyTarget()
    {
        for (int i = 0; i < curGroundEnemyBionts.Count; i++)
        {
            curGroundEnemyBionts[i].SetAttackTarget();
        }
    }

    /// <summary>
    /// AddToAttract and RemoveFromAttract keep this list free of duplicates.
    /// </summary>
    public List<IAttract> attracts = new List<IAttract>();

    public void AddToAttract(IAttract attract)
    {
        if (attracts.Contains(attract))
        {
            return;
        }
        attracts.Add(attract);
    }

    public void RemoveFromAttract(IAttract attract)
    {
        if (!attracts.Contains(attract))
        {
            return;
        }
        attracts.Remove(attract);
    }

    /// <summary>
    /// Collects living ground enemies of the type first, and searches sky enemies only when none
    /// were found. A matching entry that is not an Enemy throws on the cast.
    /// </summary>
    public List<Enemy> GetEnemyByType(BiontType biontType)
    {
        List<Enemy> ens = new List<Enemy>();
        for (int i = 0; i < curGroundEnemyBionts.Count; ++i)
        {
            if (curGroundEnemyBionts[i].biontType == biontType && !curGroundEnemyBionts[i].isDead)
            {
                ens.Add((Enemy)curGroundEnemyBionts[i]);
            }
        }
        if (ens.Count <= 0)
        {
            for (int i = 0; i < curSkyEnemyBionts.Count; ++i)
            {
                if (curSkyEnemyBionts[i].biontType == biontType && !curSkyEnemyBionts[i].isDead)
                {
                    ens.Add((Enemy)curSkyEnemyBionts[i]);
                }
            }
        }
        return ens;
    }

    /// <summary>
    /// Each call adds another listener. The wrapper passes the item id and change count, with null
    /// LogData.
    /// </summary>
    public void RegisterItemCountChanged(Action<int, int, LogData> callback)
    {
        LGameEventDispatcher.addListener("LItemCountChangeEvent", (sender, e) =>
        {
            LItemCountChangeEvent data = (LItemCountChangeEvent)e;
            if (callback != null)
            {
                callback(data.itemId, data.nums, null);
            }
        });
    }

    void ItemChangedEvent(int itemId, int nums, LogData logData)
    {
        // Ignores zero changes and raises ItemChangedHandler only for money, debris or energy.
        if (nums != 0)
        {
            if (itemId == (int)ItemEnum.Money || itemId == (int)ItemEnum.Debris || itemId == (int)ItemEnum.Energy)
            {
                if (ItemChangedHandler != null) ItemChangedHandler();
            }
        }
    }

    /// <summary>
    /// Marks the win at once and shows the win panel after a 2-second delay.
    /// </summary>
    public void GameWin()
    {
        RabbitMgr.Instance.ShowRabbitWin();
        self.CurPlayer.SetWinState();
        isGameWin = true;
        Tool.SetCoroutine(this, () => GamePanel.self.showGameWin(), 2f);
    }

    /// <summary>
    /// Returns true if any of three checks passes: the platform reports a special user with no
    /// forced UI validation, the simulated flag is set, or the InitSet test flag is set.
    /// </summary>
    public bool CheckSpecialUser()
    {
        return (!AldeniaManager.GetInstance.IsForceValidateUIChannel() && Payment.GetInstance.GetIsSpecialUser()) || isSimulateSpecialUser || InitSet.self.beTestSpecialUser;
    }

}
