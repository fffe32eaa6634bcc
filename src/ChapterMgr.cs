/*
 * Holds per-chapter configuration and runs a chapter's lifecycle. It loads the chapter scene,
 * spawns the player or a car with its rider, and resets the shared Data state. It also tracks
 * rescue and combo counters and the time-limit goal, and computes coin, diamond and fragment
 * rewards. The component persists across scene loads through a static instance. Both loading paths
 * call SetInitData before the play goal runs, and Update does nothing until GameStart becomes
 * true.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EnemyClass
{
    public GameObject Obj;
    public bool isSpecialEnemy;
    public float CreatPositionOfView = 1;
    public bool isDeadCreat;
    [KV.VisibilityWithBool("isDeadCreat", false)]
    public float NextTime;
    public bool IsLeft;

}
public class ChapterMgr : MonoBehaviour {

    /// <summary>
    /// Static instance assigned in Awake. Other scripts reach the manager through it.
    /// </summary>
    public static ChapterMgr self;

    /// <summary>
    /// Indexed by Data.self.selectChapterI. Update, SetInitData and the scene loader all read the
    /// selected entry.
    /// </summary>
    public ChapterContrl[] chaptersCtrl;
    public ComboEnemyConfs ComboEnemyConfigues;
    [System.Serializable]
    public class LevelStarsCondition
    {
        public int conditionNum;
    }
    [System.Serializable]
    public class ChapterContrl
    {
        public string chapterName;
        public int chapterLv;

        public ChapterTargetType chapterType;
        [KV.VisibilityWithEnum("chapterType", true, new int[] { (int)ChapterTargetType.Resuce_AnimalMode })]
        public int resuceAnimalModeNums;
        /// <summary>
        /// 目标类型为救小动物模式
        /// </summary>
        [KV.VisibilityWithEnum("chapterType", true, new int[] { (int)ChapterTargetType.Resuce_Animal })]
        public int resuceAnimalNum;
        [KV.VisibilityWithEnum("chapterType", true, new int[] { (int)ChapterTargetType.Limit_Time })]
        public float limitTime;
        /// <summary>
        /// 目标类型为boss战
        /// </summary>
        [KV.VisibilityWithEnum("chapterType", true, new int[] { (int)ChapterTargetType.BossKiller })]
        public ChapterBossEnum bossEnum;
        /// <summary>
        /// boss血量
        /// </summary>
        public BossHPConf[] BossHpConfigues;

        [KV.VisibilityWithEnum("chapterType", true, new int[] { (int)ChapterTargetType.SmashCage })]
        public int smashCageNum;

        [KV.VisibilityWithEnum("chapterType", true, new int[] { (int)ChapterTargetType.TargetDis })]
        public int targetDis;
        public LevelStarsCondition[] levelStarsCondition;
        public Wave[] EnemyWaves;

        [System.Serializable]
        public class BossHPConf
        {
            public BossType bossType;
            public int BossHpOfOne;
        }
    }

    [System.Serializable]
    public class Wave
    {
        public EnemyClass[] Enemys;
    }

    [System.Serializable]
    public class ComboEnemyConfs
    {
        public ComboEnemyConfigue[] ComboEnemyConf;
        public float ComboEnemyIntervalTm;
        /// <summary>
        /// Combo steps between the repeated animations once the combo passes the last configured
        /// ComboNum.
        /// </summary>
        public int MaxComboIntervalAdd;//连杀最大间隔增加

        [System.Serializable]
        public class ComboEnemyConfigue
        {
            public HitAniType hitAniType;
            public int ComboNum;
            public AudioClip audioclip_Combo;
        }
    }
    [System.NonSerialized]
    public EnemyCreatType CurEnemyCreatType;
    
    [System.Serializable]
    public class ChapterRewardDebris
    {
        [CNName("获得关卡")]
        public int chapterI;
        [CNName("获得类型")]
        public ItemEnum debrisType;
        [CNName("最小获得数")]
        public int minDebris;
        [CNName("最大获得数")]
        public int maxDebris;
    }
    [System.Serializable]
    public class ChapterRewardDiamond
    {
        public int chapterI;
        public int rewardNum;
        public int percent;
    }
    public List<ChapterRewardDebris> chapterRewardDebris;
    public List<ChapterRewardDiamond> chapterRewardDiamond;
    public int chapterRewardBaseCoins;
    public int minRewardCoinsRange;
    public int maxRewardCoinsRange;
    public int chapterCoinsAddNum;

    // 统计数据
    [System.NonSerialized]
    public int CurResucedEnemyWaveNum;
    [System.NonSerialized]
    public int CurResucedEnemyNum;
    [System.NonSerialized]
    public float CurLimitTm;
    [System.NonSerialized]
    public int CurSmashCageNum;
    [System.NonSerialized]
    public int CurEnemyComboNum;
    [System.NonSerialized]
    public bool GameStart;
    /// <summary>
    /// Time left in which another rescue extends the current combo. When it runs out, the combo
    /// count drops to 0.
    /// </summary>
    private float tempEnemyComboTm;
    private void Awake()
    {
        self = this;
        // Keeps this object alive through the scene load, so the loadChapterScene coroutine can
        // continue after the new scene is in place.
        DontDestroyOnLoad(this.gameObject);
    }
    public GameObject NewPlayerEffect;
    /// <summary>
    /// When set, Start begins a chapter straight away using playerI, followCI and chapterI instead
    /// of going through the normal loading flow.
    /// </summary>
    public bool isDirectStart;

    [KV.VisibilityWithBool("isDirectStart", true)]
    public int playerI;
    [KV.VisibilityWithBool("isDirectStart", true)]
    public int followCI;
    [KV.VisibilityWithBool("isDirectStart", true)]
    public int chapterI;
    // Use this for initialization
    void Start () {
        if (isDirectStart)
        {
            // The save data is read before the selection fields are overwritten, so the inspector
            // values take precedence.
            GameDataSave.ReadGameData();
            Data.self.curPlayerI = playerI;
            Data.self.curCarI = followCI;
            Data.self.selectChapterI = chapterI;
            Data.self.beGameRunning = true;
            Data.self.endlessMode = false;
            WeatherMgr.Instance.Init();
            SetInitData();
            // In this path the spawned player is not assigned to Data.self.CurPlayer here.
            GameObject newObj = Instantiate(GamePlayers.self.players[Data.self.curPlayerI], GameObject.Find("StartPoint").transform.position, Quaternion.identity) as GameObject;
            Data.self.CurPlayer.IsShiYong = false;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Nothing runs until the chapter has started or after it has ended.
        if (!GameStart)
            return;
        if (Data.self.isGameOver)
            return;
        // The combo timer runs in endless mode too. Only the chapter goal check below is skipped
        // there.
        SetTemoComboEnemyTm();

        if (Data.self.endlessMode)
            return;
        ChapterTargetType type = chaptersCtrl[Data.self.selectChapterI].chapterType;
        switch (type)
        {
           
            case ChapterTargetType.Limit_Time:
                // When the countdown reaches 0, the result is decided only while the player is not
                // in the Skill state. A living player wins; otherwise the relive panel opens. The
                // check repeats every frame until the game is over.
                if (CurLimitTm <= 0)
                {
                    //限时逃脱未完成但是时间到了
                    if (Data.self.CurPlayer.curStateType != Player.StateEnum.Skill)
                    {
                        if (Data.self.CurPlayer && !Data.self.CurPlayer.isDead)
                        {
                            Data.self.isGameWin = true;
                            Data.self.GameWin();
                        }
                        else
                        {
                            PanelGameRelive.OpenPanel();
                        }
                    }
                        
                }
                else
                {
                    CurLimitTm -= Tool.deltaTime;
                }
                break;
            
            default:
                break;
        }
	}

    public void loadGameLevel(int levelid)
    {
        StartCoroutine(goIntoLevel(levelid));
    }
    /// <summary>
    /// Waits for the whole scene load and spawn sequence before the game panel opens.
    /// </summary>
    private IEnumerator goIntoLevel(int levelid)
    {
        string chapterName = chaptersCtrl[levelid].chapterName;
        yield return StartCoroutine(loadChapterScene(chapterName));
        GamePanel.OpenPanel();
    }
    private IEnumerator loadChapterScene(string levelstr)
    {
        UiMgr.self.panelLoading.openPanel();
        Data.self.endlessMode = false;
        WeatherMgr.Instance.Init();
        // A garbage collection is forced before the new scene loads.
        System.GC.Collect();
        Coroutine LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.LoadScene(levelstr));
        yield return LoadCoroutine;
        // Runs after the load, so the shared Data lists and counters are reset for the new scene.
        SetInitData();
        GameObject startPoint = GameObject.Find("StartPoint");
        StartPoint sp = startPoint.GetComponent<StartPoint>();
        // A scene without a StartPoint component gets the fallback layout: the car 50 units along
        // z from the start point and the player on the start point.
        if (sp == null)
        {
            Instantiate(GamePlayers.self.cars[Data.self.curCarI].gameObject, GameObject.Find("StartPoint").transform.position + new Vector3(0, 0, 50), Quaternion.identity);
            GameObject playerObj = Instantiate(GamePlayers.self.players[Data.self.curPlayerI], GameObject.Find("StartPoint").transform.position, Quaternion.identity) as GameObject;

            Data.self.CurPlayer = playerObj.GetComponent<Player>();
        }
        else
        {
            // Car index 5 is handled separately. Any other car spawns at carTra and the player at
            // sheepTra as an independent Player.
            if (Data.self.curCarI != 5)
            {
                Instantiate(GamePlayers.self.cars[Data.self.curCarI].gameObject, sp.carTra.position, Quaternion.identity);
                GameObject playerObj = Instantiate(GamePlayers.self.players[Data.self.curPlayerI], sp.sheepTra.position, Quaternion.identity) as GameObject;
                

                Data.self.CurPlayer = playerObj.GetComponent<Player>();
                Data.self.curStartPoint = sp;
            }
            else
            {
                GameObject carObj = Instantiate(GamePlayers.self.cars[Data.self.curCarI].gameObject, sp.sheepTra.position, Quaternion.identity) as GameObject;
                GameObject playerObj = Instantiate(GamePlayers.self.players[Data.self.curPlayerI], sp.sheepTra.position, Quaternion.identity) as GameObject;
                

                // For car 5 the controlled Player is the car's playerCar. The spawned player
                // becomes a passive rider parented to playerPos. Its physics is made kinematic
                // without gravity, its Player script is disabled and its Sheep script is enabled.
                Data.self.CurPlayer = carObj.GetComponent<Player_CarAndRobot>().playerCar;
                Data.self.CurPlayer.sheep = playerObj.GetComponent<Sheep>();
                Data.self.CurPlayer.sheepObj = playerObj;
                playerObj.transform.SetParent(Data.self.CurPlayer.playerPos);
                playerObj.transform.localPosition = Vector3.zero;
                playerObj.transform.localScale = Vector3.one * 0.8f;
                Player p = playerObj.transform.GetComponent<Player>();
                p.thisRigidbody.useGravity = false;
                p.thisRigidbody.isKinematic = true;
                p.myTF.eulerAngles = Vector3.zero;
                p.thisRigidbody.velocity = Vector3.zero;
                p.enabled = false;
                playerObj.transform.GetComponent<Sheep>().enabled = true;
                Data.self.curStartPoint = sp;
                if (sp.tryCar != null)
                {
                    Destroy(sp.tryCar);
                }
            }
        }
        RabbitMgr.Instance.Init();
        if (sp != null)
            Data.self.curStartPoint.comeCamera.gameObject.SetActive(true);
        // The skip-camera panel only opens when the saved FirstSkip flag equals 1.
        if(LPlayerUtils.GetInt("FirstSkip", 0) == 1)
        {
            SkipCamera.OpenPanel();
            SkipCamera.self.type = SkipCamera.SkipType.StartCamera;
        }

        // The camera switches to the end point 0.2 seconds later, and only when a StartPoint
        // component exists, because SetFollowEndPoint reads curStartPoint.endTra.
        if (sp != null)
            Invoke("SetFollowEndPoint",0.2f);
        
    }
    private void SetFollowEndPoint()
    {
        CameraMgr.self.SetFollowTarget(Data.self.curStartPoint.endTra);
    }
    public void SetInitData()
    {
        Data.self.ClearFlagMonsterDir();
        Data.self.isGameOver = false;
        Data.self.isGameWin = false;
        Data.self.isAttackMode = false;
        Data.self.curGroundEnemyBionts.Clear();
        Data.self.curSkyEnemyBionts.Clear();
        Data.self.curCages.Clear();
        Data.self.attracts.Clear();
        Data.self.curAttakEnemyNum = 0;
        Data.self.curAttackBossNum = 0;
        Data.self.IsPlayerInSkill = false;
        if (Data.self.objectPool.move!=null)
        {
            Data.self.objectPool.move.SetMove(null);
        }
        
        CurResucedEnemyWaveNum = 0;
        CurResucedEnemyNum = 0;
        CurSmashCageNum = 0;
        CurEnemyComboNum = 0;
        GameStart = false;
        // CurLimitTm is only reloaded for Limit_Time chapters. For other types it keeps its
        // previous value, which Update never reads.
        if (chaptersCtrl[Data.self.selectChapterI].chapterType == ChapterTargetType.Limit_Time)
            CurLimitTm = chaptersCtrl[Data.self.selectChapterI].limitTime;

    }

    /// <summary>
    /// Counts one rescue and advances the combo. The rescue total always increases, but a direct
    /// start returns before the tutorial and combo logic.
    /// </summary>
    public void SetEnemyComboNum()
    {
        CurResucedEnemyNum++;

        if (Data.self.isDirectStart)
            return;

        // The tutorial panel opens on the 4th rescue of chapter 0, outside endless mode.
        if(Data.self.selectChapterI == 0 && CurResucedEnemyNum == 4 && !Data.self.endlessMode)
        {
            PanelTeach.OpenPanel(TeachEnum.第一关目标牌前, null, Data.self.selectChapterI);
        }

        // The combo grows while the window from the previous rescue is still open, or when it
        // starts from 0. Each counted rescue reopens the window at ComboEnemyIntervalTm.
        if (tempEnemyComboTm > 0 || CurEnemyComboNum == 0)
        {
            CurEnemyComboNum++;
            tempEnemyComboTm = ComboEnemyConfigues.ComboEnemyIntervalTm;
            // Past the last configured ComboNum, an animation plays only every MaxComboIntervalAdd
            // steps. The step parity picks between the last and second-to-last entries. Example:
            // last ComboNum 10, MaxComboIntervalAdd 5. Combo 15 gives addNum 1, which is odd, so
            // the second-to-last entry plays. Combo 20 gives addNum 2, which is even, so the last
            // entry plays. This branch needs MaxComboIntervalAdd non-zero and at least two
            // entries.
            if(CurEnemyComboNum > ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].ComboNum)
            {
                if ((CurEnemyComboNum - ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].ComboNum) % ComboEnemyConfigues.MaxComboIntervalAdd == 0)
                {
                    int addNum = (CurEnemyComboNum- ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].ComboNum) / ComboEnemyConfigues.MaxComboIntervalAdd;
                    if (addNum % 2 == 0)
                    {
                        GamePanel.self.showHitAni(ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 1].hitAniType,ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length-1].audioclip_Combo);
                    }
                    else {
                        GamePanel.self.showHitAni(ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length - 2].hitAniType, ComboEnemyConfigues.ComboEnemyConf[ComboEnemyConfigues.ComboEnemyConf.Length-2].audioclip_Combo);
                    }
                }
                return;
            }
            // Up to the last threshold, an animation plays only when the combo equals a configured
            // ComboNum exactly. The first matching entry wins.
            for(int i = 0; i < ComboEnemyConfigues.ComboEnemyConf.Length; i++)
            {
                if (CurEnemyComboNum == ComboEnemyConfigues.ComboEnemyConf[i].ComboNum )
                {
                    GamePanel.self.showHitAni(ComboEnemyConfigues.ComboEnemyConf[i].hitAniType, ComboEnemyConfigues.ComboEnemyConf[i].audioclip_Combo);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Called each active frame from Update. When the window has run out, the combo resets, so the
    /// next rescue starts again at 1.
    /// </summary>
    void SetTemoComboEnemyTm()
    {
        if(tempEnemyComboTm > 0)
        {
            tempEnemyComboTm -= Tool.deltaTime;
        }
        else
        {
            tempEnemyComboTm = 0;
            CurEnemyComboNum = 0;
        }
    }

    /// <summary>
    /// 获取塔防关金币奖励
    /// </summary>
    /// <param name="chapterI"></param>
    /// <returns></returns>
    public int getChapterRewardCoins(int chapterI)
    {
        // The bonus grows as chapterCoinsAddNum times the triangular number of chapterI minus 1.
        // Example: chapterCoinsAddNum 10 and chapterI 3 give 10*2*3/2 = 30.
        int addCoins = chapterCoinsAddNum * (chapterI - 1) * chapterI / 2;
        addCoins = chapterI == 0 ? 0 : addCoins;
        // Continuing the example with minRewardCoinsRange 5, maxRewardCoinsRange 8 and
        // chapterRewardBaseCoins 100: min = 5*3+30 = 45, and max = 8*4+30+5 = 67. The result is
        // drawn from 145 to 166, because the int Random.Range excludes its upper bound. For
        // chapterI 0 the bounds are base+min and base+max+min.
        int minRewardCoinsRangeLimit = (chapterI == 0 ? (minRewardCoinsRange) : (minRewardCoinsRange * chapterI)) + addCoins;
        int maxRewardCoinsRangeLimit = (chapterI == 0 ? (maxRewardCoinsRange) : (maxRewardCoinsRange * (chapterI + 1))) + addCoins + minRewardCoinsRange;
        int minRewardCoins = chapterRewardBaseCoins + minRewardCoinsRangeLimit;
        int maxRewardCoins = chapterRewardBaseCoins + maxRewardCoinsRangeLimit;
        return UnityEngine.Random.Range(minRewardCoins, maxRewardCoins);
    }
    /// <summary>
    /// 获取塔防关钻石奖励
    /// </summary>
    /// <param name="chapterI"></param>
    /// <returns></returns>
    public int getChapterRewardDiamond(int chapterI)
    {
        for (int i = 0; i < chapterRewardDiamond.Count; i++)
        {
            // Configured chapterI values are 1-based, so chapter index 0 matches entry 1.
            if (chapterI + 1 == chapterRewardDiamond[i].chapterI)
            {
                // The reward is guaranteed when chapterI equals the saved pass index plus 2.
                // Otherwise it is a random roll.
                if (chapterI == GameDataSave.GetPassChapterI() + 2)
                    return chapterRewardDiamond[i].rewardNum;
                // Random.Range(1, 100) yields 1 to 99. With percent 50, rolls 1 to 49 win, which
                // is 49 out of 99. A failed roll moves on to any later entry for the same chapter.
                int rate = UnityEngine.Random.Range(1, 100);
                if (rate < chapterRewardDiamond[i].percent)
                {
                    return chapterRewardDiamond[i].rewardNum;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Unlike getChapterRewardDiamond, there is no +1 offset here, so the argument is compared
    /// directly with the configured 1-based chapter number.
    /// </summary>
    public bool beShowChapterRewardDiamond(int _chapterI)
    {
        for (int i = 0; i < chapterRewardDiamond.Count; i++)
        {
            if (_chapterI == chapterRewardDiamond[i].chapterI)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 获取塔防关碎片奖励
    /// </summary>
    /// <param name="chapterI"></param>
    /// <returns></returns>
    public GameItemData getChapterRewardDebris(int chapterI)
    {
        // With no matching entry, the result has itemNum 0 and the default itemEnum.
        GameItemData data = new GameItemData();
        data.itemNum = 0;
        for(int i = 0; i < chapterRewardDebris.Count; i++)
        {
            if (chapterI + 1 == chapterRewardDebris[i].chapterI)
            {
                data.itemEnum = chapterRewardDebris[i].debrisType;
                // The int Random.Range excludes maxDebris, unless min and max are equal, in which
                // case min is returned.
                data.itemNum = UnityEngine.Random.Range(chapterRewardDebris[i].minDebris, chapterRewardDebris[i].maxDebris);
                return data;
            }
        }
        return data;
    }

    #region 游戏内操作



    /// <summary>
    /// Replaces the current character with player prefab id. It also spawns the switch effect 30
    /// units above the player and plays the sound for id, so E_UI_Tank must have an entry at id.
    /// </summary>
    public void SwitchPlayer(int id)
    {
        // While driving a car, only the rider is swapped. The controlled Player stays the car, and
        // the new rider is made passive the same way as in loadChapterScene.
        if (Data.self.CurPlayer.curType == RoleType.T_Car)
        {
            GameObject newObj = Instantiate(GamePlayers.self.players[id],Data.self.CurPlayer.myTF.position, Quaternion.identity) as GameObject;
            Destroy(Data.self.CurPlayer.sheepObj);
            Data.self.CurPlayer.sheepObj = newObj;
            // The rider is scaled to 0.8 for car id 5, matching the scale used when that car is
            // spawned.
            if (Data.self.CurPlayer.id == 5)
            {
                newObj.transform.localScale = Vector3.one*0.8f;
            }
            else
            {
                newObj.transform.localScale = Vector3.one;
            }
            newObj.transform.SetParent(Data.self.CurPlayer.playerPos);
            newObj.transform.localPosition = Vector3.zero;
            Player p = newObj.transform.GetComponent<Player>();
            p.thisRigidbody.useGravity = false;
            p.thisRigidbody.isKinematic = true;
            p.myTF.eulerAngles = Vector3.zero;
            p.thisRigidbody.velocity = Vector3.zero;
            p.enabled = false;
            newObj.transform.GetComponent<Sheep>().enabled = true;
            Data.self.beBtnDisable = false;
            Data.self.CurPlayer.IsDisControl = false;
            Data.self.objectPool.SetSpawn(NewPlayerEffect, Data.self.CurPlayer.myTF.position + new Vector3(0, 30, 0), Quaternion.identity, null, true);

        }
        else
        {
            // For a character on foot, the new Player takes the old one's position and rotation
            // with zero velocity. The old object is destroyed, and the camera follows the
            // replacement.
            GameObject newObj = Instantiate(GamePlayers.self.players[id], Data.self.CurPlayer.myTF.position, Quaternion.identity) as GameObject;
            newObj.transform.position = Data.self.CurPlayer.myTF.position;
            Player p = newObj.transform.GetComponent<Player>();
			p.thisRigidbody.useGravity = true;
            p.thisRigidbody.isKinematic = false;
            p.myTF.eulerAngles = Data.self.CurPlayer.myTF.eulerAngles;
            p.thisRigidbody.velocity = Vector3.zero;
            p.SetWaitSheep(true);
            p.isComeEnd = true;
            p.enabled = true;

            Destroy(Data.self.CurPlayer.gameObject);

            Data.self.CurPlayer = p;
            Data.self.CurPlayer.IsShiYong = true;
            CameraMgr.self.SetFollowTarget(Data.self.CurPlayer.myTF);
            Data.self.beBtnDisable = false;
            Data.self.CurPlayer.IsDisControl = false;
            Data.self.objectPool.SetSpawn(NewPlayerEffect, Data.self.CurPlayer.myTF.position + new Vector3(0, 30, 0), Quaternion.identity, null, true);
            Data.self.CurPlayer.SetState(Player.StateEnum.BoardShow);
        }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_Tank[id]);
    }
    public void ShowDialogue(RoleType type,Vector3 pos)
    {
        // Dialogue is suppressed in direct-start mode.
        if (!Data.self.isDirectStart)
            Data.self.uiPool.SetSpawn(Data.self.PlayerDialogue, pos, Quaternion.identity, null, true).GetComponent<Conversation>().conversation(type,pos);
    }

    public void ShowFlyShootModel()
    {
        // GameObject.Find only returns active objects, so the fly-mode object must already be
        // active in the scene to be found.
        GameObject flyObj = GameObject.Find("FlyShootModel");
        FlyShootModel fly = flyObj != null ? flyObj.GetComponent<FlyShootModel>() : null;
        if (fly)
        {
            fly.gameObject.SetActive(true);
            fly.SetFlyModel(FlyModelState.Fly_Start);
        }
        else
            Debug.LogError("当前场景中么有飞行模式，请检查");

    }
    #endregion
}
