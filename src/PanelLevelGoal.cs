/*
 * Runs the level-goal panel shown before a chapter starts. OpenPanel fetches the singleton from
 * UiMgr on first use. openPanel fills the texts, hides the role widgets and starts a staged reveal
 * that Update drives from initAni's normalized time. Clicks are ignored until the start button's
 * scale-in finishes and sets isClick. Starting a level checks whether the car needs repair, then
 * checks energy, consumes the selected cards into Data flags, closes both panels and loads the
 * chapter.
 */
using LSDK;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class PanelLevelGoal : PanelBase {
    /// <summary>
    /// The name UiMgr uses to find this panel.
    /// </summary>
    public const string panelName = "Panellevelgoal";
    public static PanelLevelGoal self;

    [CNName("关卡数", false)]
    public Text chanpterNumTX;

    [CNName("关卡推送", false)]
    public GoalPush goalPush;

    [CNName("关卡目标，奖励", false)] public LevelTarget levelTarget;
    public CardControl cardControl;

    public Text pushRabbitTX;
    public GameObject btnStart;
    public GameObject btnBack;
    public GameObject btnUnLock;
    public GameObject btnUpLv;
    public GameObject btnRepair;
    public GameObject btnMaxLV;

    public GameObject btnPropDeris;
    public GameObject btnPropCoin;
    public GameObject btnPropTime;
    [System.NonSerialized]
    public bool isClick;
    
    public Animator initAni;
    /// <summary>
    /// True while the staged reveal in Update is running.
    /// </summary>
    bool beInitAni;
    public Transform selectRoleTF;
    public float selectRoleAniAppearTM;

    public Transform rolesTF;

    public Transform roleShadowTF;
    public float rolesAniAppearTM;
    public Transform roleBuyBtnTF;
    public float roleBuyBtnAniAppearTM;
    public Transform btnStartTF;
    public Transform btnExitTF;
    public float btnStartAniAppearTM;

    int chapterId;
    int initAniIndex;
    public static bool bePanelActive() {
        // Returns false if the panel was never opened or is hidden.
        if (self == null || !self.gameObject.activeSelf) {
            return false;
        }
        return true;
    }

    public static void OpenPanel(int chapterI) {
        if (self == null) {
            Transform tran = UiMgr.self.GetPanel(panelName, 1);
            if (tran) {
                self = tran.GetComponent<PanelLevelGoal>();
            }
        }
        self.openPanel(chapterI);
    }

    void Awake() {
        AddEventListener(btnStart, btnBack, btnUnLock, btnUpLv, btnRepair, btnMaxLV, btnPropCoin, btnPropDeris, btnPropTime);
    }
    /// <summary>
    /// Staged reveal driven by initAni's normalized time. Case 0 only waits one frame. Stages not
    /// reached before the clip ends run on the following frames.
    /// </summary>
    void Update() {
        if (beInitAni) {
            AnimatorStateInfo stateInfo = initAni.GetCurrentAnimatorStateInfo(0);
            switch (initAniIndex) {
            case 0:
                initAniIndex++;
                break;
            case 1:
                if (stateInfo.normalizedTime >= rolesAniAppearTM) {
                    goalPush.gameObject.SetActive(true);
                    rolesTF.gameObject.SetActive(true);
                    // Each reveal starts at one tenth scale and grows to full size. The roles
                    // shadow appears only after its grow finishes.
                    rolesTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                    rolesTF.DOScale(new Vector3(1, 1, 1), 0.2f).OnComplete(
                        () => {
                            roleShadowTF.gameObject.SetActive(true);
                        }
                        );
                    initAniIndex++;
                    // goalPush was just re-enabled, so its OnEnable has repeated the role pick.
                    // This redraws with that pick.
                    goalPush.showPushDetails();
                }
                break;
            case 2:
                if (stateInfo.normalizedTime >= roleBuyBtnAniAppearTM) {
                    roleBuyBtnTF.gameObject.SetActive(true);
                    roleBuyBtnTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                    roleBuyBtnTF.DOScale(new Vector3(1, 1, 1), 0.2f);
                    initAniIndex++;
                }
                break;
            case 3:
                if (stateInfo.normalizedTime >= btnStartAniAppearTM) {
                    btnStartTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                    btnStartTF.DOScale(new Vector3(1, 1, 1), 0.15f).OnComplete(
                        () => {
                            // A value of -1 means no chapter has been passed, so the tutorial
                            // finger points at the start button.
                            if (GameDataSave.GetPassChapterI() + 1 == 0) {
                                PanelTeach.GetPanel().SetFreeTeach(btnStartTF, Vector3.zero, true, TeachFingerDic.F_RightDown);
                            }
                            // Clicks open only after the start button has fully grown in.
                            isClick = true;
                        }
                        );
                    btnStartTF.gameObject.SetActive(true);
                    btnExitTF.gameObject.SetActive(true);
                    initAniIndex++;
                }
                break;
            }
            // The reveal ends only when the clip has finished and all stages have run.
            if (stateInfo.normalizedTime >= 1f && initAniIndex > 3) {
                beInitAni = false;
            }
        }
    }

    public void openPanel(int id) {
        gameObject.SetActive(true);
        chapterId = id;
        showLevelGoal();
        isClick = false;
        beInitAni = true;
        // goalPush is hidden so that re-enabling it in stage 1 runs its OnEnable again.
        goalPush.gameObject.SetActive(false);
        rolesTF.gameObject.SetActive(false);
        roleShadowTF.gameObject.SetActive(false);
        roleBuyBtnTF.gameObject.SetActive(false);
        btnStartTF.gameObject.SetActive(false);
        btnExitTF.gameObject.SetActive(false);
        initAniIndex = 0;
        // The card bar appears only after at least one chapter is passed, or when passAllChapter
        // is set.
        if (GameDataSave.GetPassChapterI() + 1 > 0 || InitSet.self.passAllChapter) {
            cardControl.gameObject.SetActive(true);
        } else {
            cardControl.gameObject.SetActive(false);
        }
    }

    public void exitPanel() {
        gameObject.SetActive(false);
    }

    protected override void OnButtonClick(GameObject go) {
        // Clicks during the reveal are dropped.
        if (!isClick) {
            return;
        }
        if (go == btnStart) {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
            BtnStart(true, true);
        } else {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            if (go == btnBack) {
                BtnBack();
            } else if (go == btnUnLock) {
                goalPush.pushBtnContrl.BtnUnLock();
            } else if (go == btnRepair) {
                goalPush.pushBtnContrl.BtnRepair();
            } else if (go == btnUpLv) {
                goalPush.pushBtnContrl.BtnUpLv();
            } else if (go == btnMaxLV) {
                goalPush.pushBtnContrl.BtnMaxLevel();
            } else if (go == btnPropTime) {
                // These slot indices must match CardControl's cardItems order, because it acts on
                // the item stored in each slot.
                cardControl.SetUseCard(2);
            } else if (go == btnPropDeris) {
                cardControl.SetUseCard(0);
            } else if (go == btnPropCoin) {
                cardControl.SetUseCard(1);
            }
        }
    }

    public override void BtnBack() {
        AldeniaManager.GetInstance.SendPageLog(false, "返回按钮", "关卡界面");
        exitPanel();
    }
    public void BtnStart(bool showRepairTank, bool showRepairPlane) {
        // Clears any tutorial finger before leaving.
        PanelTeach.GetPanel().SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightUp);
        // The repair prompt comes first when the current car's HP, cast to int, is 0 or less.
        // Otherwise, if updateEnargy(1) returns false, the low-energy tips open and nothing else
        // happens.
        if ((int)Data.self._saveCar[Data.self.curCarI].Hp <= 0 && showRepairPlane == true) {
            AldeniaManager.GetInstance.SendPageLog(false, "开始", "角色被动修复界面");
            PanelGameRepair.OpenPanel(RoleType.T_Car, Data.self.curCarI);
        } else if (!EnargyMgr.self.updateEnargy(1)) {
            AldeniaManager.GetInstance.SendPageLog(false, "开始", "体力不足提示页面");
            PanelHeartTips.OpenPanel();
        } else {
            // The flags are cleared first so a previous run's cards do not carry over.
            Data.self.beUsePropCoinAdd = false;
            Data.self.beUsePropDerisAdd = false;
            Data.self.beUsePropTimeAdd = false;

            // Consumes one of each selected card and records it in Data for the level to read.
            if (cardControl.beUseCardCoin) {
                LItemManager.Instance.UseItem((int)ItemEnum.Prop2_Card_CoinAdd, 1, LogData.Get(LPayReason.其他, (int)ItemEnum.Prop2_Card_CoinAdd, 1, -1));
                Data.self.beUsePropCoinAdd = true;
            }
            if (cardControl.beUseCardDeris) {
                LItemManager.Instance.UseItem((int)ItemEnum.Prop4_Card_DebrisAdd, 1, LogData.Get(LPayReason.其他, (int)ItemEnum.Prop4_Card_DebrisAdd, 1, -1));
                Data.self.beUsePropDerisAdd = true;
            }
            if (cardControl.beUseCardTime) {
                LItemManager.Instance.UseItem((int)ItemEnum.Prop3_Card_TimeAdd, 1, LogData.Get(LPayReason.其他, (int)ItemEnum.Prop3_Card_TimeAdd, 1, -1));
                Data.self.beUsePropTimeAdd = true;
            }
            AldeniaManager.GetInstance.SendPageLog(false, "开始", "游戏界面");
            exitPanel();
            PanelSelectChapter.self.exitPanel();
            Data.self.endlessMode = false;
            // The level loaded is Data.self.selectChapterI, not this panel's chapterId.
            ChapterMgr.self.loadGameLevel(Data.self.selectChapterI);
        }
    }
    /// <summary>
    /// 设置关卡信息
    /// </summary>
    public void showLevelGoal() {
        // Shows the one-based chapter number.
        chanpterNumTX.text = "第" + (chapterId + 1).ToString() + "关";
        levelTarget.showDetials(chapterId);
        goalPush.showPushDetails();
        int pushRabbitI = GetPushRabbit();
        // The debris item enum is the rabbit index offset by 30. Example: rabbit index 1 gives
        // item 31.
        ItemEnum debrisEnum = (ItemEnum)(30 + pushRabbitI);
        string typeStr = RoleDataConfig.self.rabbitsDataConfig[pushRabbitI].hurtAdditionEnemy.ToString();
        // Rabbit index 5 replaces the enemy type with the text for all wolves.
        if (pushRabbitI == 5) {
            typeStr = "所有狼";
        }

        // The bonus is shown as a percentage. Example: hurtAdditionNum 0.5 shows 50, and the
        // debris name uses rich-text color, bold and size tags.
        pushRabbitTX.text = "<color=#008BD4><B><size=20>" + LItemManager.Instance.GetItem((int)debrisEnum).name + "</size></B></color>可以对" + typeStr + "造成" + RoleDataConfig.self.rabbitsDataConfig[pushRabbitI].hurtAdditionNum * 100 + "%额外伤害";
    }

    int GetPushRabbit() {
        for (int i = 0; i < Constant.self.pushLevelRabbit.Length; i++) {
            // Matches on the one-based chapter number and turns the configured one-based role into
            // an index. Chapters with no entry get rabbit index 1.
            if ((chapterId + 1) == Constant.self.pushLevelRabbit[i].chapterI) {
                return Constant.self.pushLevelRabbit[i].roleI - 1;
            }
        }
        return 1;
    }
}
