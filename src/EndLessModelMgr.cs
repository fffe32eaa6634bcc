/*
 * Runs an endless mode: a rolling chain of road pieces, one enemy group per wave, supply stations
 * between waves, distance signs and scrolling clouds. Each frame, Update checks the station, the
 * next wave, the signs and the clouds, in that order. The flags isMissionOver, canCreatEnemy and
 * isStationCreat form a cycle. SetMissionOver ends a wave, then CheckStation either runs a station
 * sequence or sets canCreatEnemy. CheckRoad then starts the next wave once the player has moved
 * far enough. Roads, enemies, stations and signs all come from prefabList through a pool keyed by
 * object name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class EndLessModeMgr : MonoBehaviour
{
    /// <summary>
    /// Awake sets this. Until then the Instance getter logs a message and returns null.
    /// </summary>
    static private EndLessModeMgr mInstance;
    [HideInInspector]
    public int waveNum;
    [HideInInspector]
    public int roadNum;

    [CNName("同时存在的最大路块数")]
    public int roadLimit;
    [CNName("最左侧空气墙")]
    public Transform door;
    [CNName("关卡难度基数")]
    public int levelOrigion;
    [CNName("难度系数")]
    public int levelStep;
    [HideInInspector]
    public int curEnemyLevel;

    [CNName("随机的路块列表 逗号分隔")]
    public string randomRoad;
    [CNName("随机的怪物列表 逗号分隔")]
    public string randomEnemy;
    [CNName("怪物出现距离区间，左值")]
    public int randomEnemyDisMin;
    [CNName("怪物出现距离区间，右值")]
    public int randomEnemyDisMax;

    [CNName("补给站固定配置")]
    public SupplyRandomStationClass randomStationData = new SupplyRandomStationClass();
    [HideInInspector]
    public List<DistanceClass> roadSignsList = new List<DistanceClass>();
    [CNName("每隔多少米出现路牌")]
    public int roadSignsInterval = 100;
    [CNName("路牌位置")]
    public Vector2 roadSignsPos = Vector2.zero;

    [CNName("加油站播放动画后多少秒可以移动")]
    public float stationAniCanMove = 10f;

    /// <summary>
    /// These arrays come from splitting the comma lists in Awake. Entries are not trimmed, so each
    /// must match a prefab name exactly.
    /// </summary>
    private string[] randomRoadList;
    private string[] randomEnemyList;

    /// <summary>
    /// Holds road pieces in chain order, oldest first. OnLoadNextRoad appends new pieces and
    /// recycles from the front.
    /// </summary>
    [HideInInspector]
    public List<GameObject> loadedRoadList = new List<GameObject>();

    [HideInInspector]
    public List<string> showEnemyList = new List<string>();
    [HideInInspector]
    public List<string> showRoadList = new List<string>();
    [HideInInspector]
    public List<int> roadIntervalList = new List<int>();
    [HideInInspector]
    public List<int> enemyLevelList = new List<int>();

    [HideInInspector]
    public List<SupplyStationClass> stationList = new List<SupplyStationClass>();
    [HideInInspector]
    public bool isMissionOver;

    [HideInInspector]
    public List<CloudMoveClass> cloudData = new List<CloudMoveClass>();
    /// <summary>
    /// A bag of random enemy names not yet drawn. OnLoadNextEnemy refills it when it empties, so
    /// each name appears once per round.
    /// </summary>
    private List<string> mRandomEnemyList = new List<string>();

    bool isStationCreat;
    bool isStationAni;
    bool isShowStationPanel;

    GameObject stationObj;
    GameObject roadSignsObj;
    bool canCreatEnemy;
    /// <summary>
    /// Stores the wave at which the last station was removed. Random station gaps are measured from
    /// it.
    /// </summary>
    int lastShowStationWave;
    /// <summary>
    /// Holds the highest waveNum in stationList. Random stations appear only after waves beyond it.
    /// </summary>
    int maxWaveNumInList;

    SupplyStationClass curStationData;
    int nextStationWave;

    List<GameObject> roadSignsObjList = new List<GameObject>();
    /// <summary>
    /// Holds the world z of the last placed sign, so periodic signs are not repeated inside one
    /// spacing.
    /// </summary>
    float lastSignPosZ;

    [HideInInspector]
    public float playerOrigionPosZ;
    [HideInInspector]
    public bool playerComeInEnd;
    [HideInInspector]
    bool isStationPlayAni;


    public List<GameObject> prefabList = new List<GameObject>();
    /// <summary>
    /// Inactive pooled objects wait here; ShowPoolItem takes matches from the end.
    /// </summary>
    List<EndlessPrefab> poolList = new List<EndlessPrefab>();
    List<EndlessPrefab> activeList = new List<EndlessPrefab>();

    public AudioClip stationCreatAudio;

    [HideInInspector]
    public float curPlayerDis;

    public static EndLessModeMgr Instance { get { if (mInstance == null) Debug.Log("mInstance is not Exist"); return mInstance; } }

    /// <summary>
    /// Gives the distance along z from where the player came in, as recorded by SetPlayerComeIn.
    /// </summary>
    public float moveDistance { get { return Data.self.CurPlayer.transform.position.z - playerOrigionPosZ; } }
    void Awake()
    {
        mInstance = this;
        transform.position = Vector3.zero;
        randomRoadList = randomRoad.Split(',');
        randomEnemyList = randomEnemy.Split(',');

        for (int i = 0; i < randomEnemyList.Length; i++)
        {
            mRandomEnemyList.Add(randomEnemyList[i]);
        }
        Init();
    }

    void Update()
    {
        CheckStation();
        CheckRoad();
        CheckDistance();
        CloudMove();
    }

    public void Init()
    {
        // One fewer than roadLimit pieces are loaded up front. Each piece's RoadCreatTrigger adds
        // later pieces as the player reaches it.
        for (int i = 0; i < roadLimit - 1; i++)
        {
            OnLoadNextRoad();
        }

        for (int i = 0; i < stationList.Count; i++)
        {
            if (stationList[i].waveNum > maxWaveNumInList)
            {
                maxWaveNumInList = stationList[i].waveNum;
            }
        }

        playerOrigionPosZ = 0;

        // Starting with the mission over lets CheckStation run. It does so only after
        // SetPlayerComeIn, which means the first wave cannot start earlier.
        isMissionOver = true;

        for (int i = 0; i < prefabList.Count; i++)
        {
            // Templates start inactive, so LoadPrefab hands out the template itself the first time
            // and clones it only while it is in use.
            prefabList[i].SetActive(false);
        }
        curPlayerDis = 0;

    }

    void CheckRoad()
    {
        if (!isMissionOver || isStationCreat || !canCreatEnemy)
        {
            return;
        }
        // The next wave comes spawnCd units after the player was free to go on.
        int spawnCd;
        // Waves inside roadIntervalList use their configured spacing. Later waves use
        // Random.Range(20, 30), which gives 20 to 29 and is drawn again each frame until the check
        // passes.
        if (roadIntervalList.Count > waveNum)
        {
            spawnCd = roadIntervalList[waveNum];
        }
        else
        {
            spawnCd = UnityEngine.Random.Range(20, 30);
        }
        if (Data.self.CurPlayer.GetPlayerMoveDis() >= spawnCd)
        {
            // Clearing both flags stops CheckStation and CheckRoad until SetMissionOver marks the
            // wave as finished.
            isMissionOver = false;
            canCreatEnemy = false;
            OnLoadNextEnemy();
        }
    }


    void CheckStation()
    {
        if (!isMissionOver || canCreatEnemy || !playerComeInEnd)
        {
            return;
        }

        // A fixed station for this wave takes precedence over a random one, and curStationData
        // stays set across frames until the station is destroyed.
        for (int i = 0; i < stationList.Count; i++)
        {
            if (stationList[i].waveNum == waveNum)
            {
                curStationData = stationList[i];
                break;
            }
        }

        if (randomStationData != null)
        {
            // The range is rolled once as each wave ends and Random.Range(int,int) excludes the
            // max, so with min 2 and max 5 the gap must equal 2, 3 or 4 on that one roll.
            if (curStationData == null && waveNum - lastShowStationWave == UnityEngine.Random.Range(randomStationData.waveNumMin, randomStationData.waveNumMax) && waveNum > maxWaveNumInList)
            {
                // Each random station draws every distance within its min and max. The int
                // Random.Range excludes the max, so a range of 40 to 50 yields 40 to 49.
                curStationData = new SupplyStationClass();
                curStationData.waveNum = 0;
                curStationData.animationMile = UnityEngine.Random.Range(randomStationData.animationMileMin, randomStationData.animationMileMax);
                curStationData.showPanelMile = UnityEngine.Random.Range(randomStationData.showPanelMileMin, randomStationData.showPanelMileMax);
                curStationData.creatMile = UnityEngine.Random.Range(randomStationData.creatMileMin, randomStationData.creatMileMax);
                curStationData.destoryMile = UnityEngine.Random.Range(randomStationData.destoryMileMin, randomStationData.destoryMileMax);
                curStationData.creatPos = randomStationData.creatPos;
                // One station type is drawn uniformly from the configured array.
                curStationData.type = randomStationData.type[UnityEngine.Random.Range(0, randomStationData.type.Length)];
            }
        }

        // Miles count from where the last wave ended; with no station, or once it is passed, the next wave may come.
        float dis = Data.self.CurPlayer.GetPlayerMoveDis();
        // Removing the station first allows the null check below to release the next wave in the
        // same frame.
        if (isShowStationPanel && dis >= curStationData.destoryMile)
        {
            HidePoolItem(stationObj);
            lastShowStationWave = waveNum;
            curStationData = null;
            isStationCreat = isStationAni = isShowStationPanel = false;
        }
        // Each stage needs the one before it, and only one stage runs per frame. The order is:
        // create at creatMile, start the animation and take player control at animationMile, open
        // the panel at showPanelMile, then remove at destoryMile.
        if (curStationData == null)
        {
            canCreatEnemy = true;
            Data.self.CurPlayer.StartEndlessModePosCalculation();
        }
        else if (!isStationCreat && dis >= curStationData.creatMile)
        {
            isStationCreat = true;
            stationObj = ShowPoolItem("Station").obj;
            FixStationPos(curStationData);
            SoundEffectMgr.self.SetPlayEffectAC(stationCreatAudio);
        }
        else if (isStationCreat && !isStationAni && dis >= curStationData.animationMile)
        {
            isStationAni = true;
            stationObj.GetComponent<Station>().SetComeIn();
            SetIsStationAni(true);
            // Player control comes back through SetIsStationAni(false), which StationAni calls.
            Data.self.CurPlayer.IsDisControl = true;
        }
        else if (isStationAni && !isShowStationPanel && dis >= curStationData.showPanelMile)
        {
            isShowStationPanel = true;
            PanelSupply.OpenPanel();
        }
    }

    void CloudMove()
    {
        if (Data.self.CurPlayer == null)
            return;

        foreach (CloudMoveClass data in cloudData)
        {
            // A speed of zero marks a cloud not yet started, so it begins at originalSpeed.
            if (data.curSpeed == 0)
            {
                data.curSpeed = data.originalSpeed;
            }

            // Subtracting the camera's z movement this frame keeps cloud motion relative to the
            // screen. The speed then grows by acceleration.
            data.cloudObj.transform.SetPositionZ(data.cloudObj.transform.position.z + data.direction * data.curSpeed * Tool.deltaTime - CameraMgr.self.curMoveV3.z);
            data.curSpeed += data.acceleration * Tool.deltaTime;

            // The viewport fractions fromPosInScreen and toPosInScreen are turned into world z at
            // the cloud's depth from the camera along x. A cloud with direction 1 that passes
            // toPos wraps back to fromPos, direction -1 does the reverse, and speed resets. Other
            // direction values never wrap.
            if (data.cloudObj.transform.position.z >= Camera.main.ViewportToWorldPoint(new Vector3(data.toPosInScreen, 0.5f, Camera.main.transform.position.x - data.cloudObj.transform.position.x)).z && data.direction == 1)
            {
                data.cloudObj.transform.SetPositionZ(Camera.main.ViewportToWorldPoint(new Vector3(data.fromPosInScreen, 0.5f, Camera.main.transform.position.x - data.cloudObj.transform.position.x)).z);
                data.curSpeed = data.originalSpeed;
            }
            else if (data.cloudObj.transform.position.z <= Camera.main.ViewportToWorldPoint(new Vector3(data.fromPosInScreen, 0.5f, Camera.main.transform.position.x - data.cloudObj.transform.position.x)).z && data.direction == -1)
            {
                data.cloudObj.transform.SetPositionZ(Camera.main.ViewportToWorldPoint(new Vector3(data.toPosInScreen, 0.5f, Camera.main.transform.position.x - data.cloudObj.transform.position.x)).z);
                data.curSpeed = data.originalSpeed;
            }
        }
    }

    void CheckDistance()
    {
        if (!Data.self.CurPlayer || !playerComeInEnd)
        {
            return;
        }
        Vector3 playerPos = Data.self.CurPlayer.transform.position;

        // Configured signs are placed 100 units ahead of the player, one per frame because of the
        // return. For example, with dis 500 the sign appears once the moved distance passes 400.
        for (int i = 0; i < roadSignsList.Count; i++)
        {
            if (playerPos.z - playerOrigionPosZ + 100 > roadSignsList[i].dis && roadSignsList[i].isShow == false)
            {
                roadSignsObj = ShowPoolItem("RoadSigns").obj;
                roadSignsObj.GetComponent<RoadSigns>().SetData(roadSignsList[i].dis);
                roadSignsObj.transform.position = new Vector3(roadSignsPos.x, roadSignsPos.y, roadSignsList[i].dis + playerOrigionPosZ);
                roadSignsList[i].isShow = true;

                lastSignPosZ = roadSignsList[i].dis + playerOrigionPosZ;
                return;
            }
        }

        // Periodic signs appear where moved + 100 falls within 1 of a multiple of
        // roadSignsInterval. With interval 100 and 300.4 moved, 400.4 % 100 is 0.4, so a sign
        // labelled 400 is placed. The second test blocks a repeat in the following frames.
        if ((playerPos.z - playerOrigionPosZ + 100) % roadSignsInterval < 1f && playerPos.z - lastSignPosZ + 100 > roadSignsInterval)
        {
            roadSignsObj = ShowPoolItem("RoadSigns").obj;
            roadSignsObj.GetComponent<RoadSigns>().SetData((int)(playerPos.z - playerOrigionPosZ + 100));
            roadSignsObj.transform.position = new Vector3(roadSignsPos.x, roadSignsPos.y, playerPos.z + 100);
            lastSignPosZ = playerPos.z + 100;
        }
    }

    void FixStationPos(SupplyStationClass data)
    {
        // Places the station at viewport point creatPos, with depth equal to the camera's x.
        Vector3 realPos = Camera.main.ViewportToWorldPoint(new Vector3(data.creatPos.x, data.creatPos.y, Camera.main.transform.position.x));
        Debug.Log("FixStationPos");
        stationObj.transform.position = realPos;
    }

    public void OnLoadNextRoad()
    {
        GameObject newRoad = null;
        // Above roadLimit pieces, the oldest piece is reused as the new end piece instead of a
        // pooled one. The door moves to the piece that becomes first.
        if (loadedRoadList.Count > roadLimit)
        {
            if (door != null)
            {
                door.position = new Vector3(door.position.x, door.position.y, loadedRoadList[1].transform.position.z);
            }
            newRoad = loadedRoadList[0];
            loadedRoadList.RemoveAt(0);
            // This decrement and the increment below keep roadNum equal to loadedRoadList.Count.
            roadNum--;
        }
        string roadName;
        if (roadNum < showRoadList.Count)
        {
            roadName = showRoadList[roadNum];
        }
        else
        {
            roadName = randomRoadList[UnityEngine.Random.Range(0, randomRoadList.Length)];
        }
        if (newRoad == null)
            newRoad = ShowPoolItem(roadName).obj;
        roadNum++;
        if (loadedRoadList.Count > 0)
        {
            // Each new piece snaps to the previous piece's lastRoad marker. The first piece keeps
            // its pooled position.
            newRoad.transform.position = loadedRoadList[loadedRoadList.Count - 1].GetComponent<SingleRoad>().lastRoad.position;
        }
        // Re-arming the trigger lets a recycled piece request another piece when the player next
        // enters it.
        newRoad.GetComponent<SingleRoad>().trigger.isTrigger = false;
        loadedRoadList.Add(newRoad);
    }

    public void OnLoadNextEnemy()
    {
        GameObject newRoad;

        string enemyName;
        // Scripted waves read showEnemyList and enemyLevelList by the same index, so the level
        // list must be at least as long as the enemy list.
        if (waveNum < showEnemyList.Count)
        {
            enemyName = showEnemyList[waveNum];
            curEnemyLevel = enemyLevelList[waveNum];
        }
        else
        {
            if (mRandomEnemyList.Count == 0)
            {
                for (int i = 0; i < randomEnemyList.Length; i++)
                {
                    mRandomEnemyList.Add(randomEnemyList[i]);
                }
            }
            int index = UnityEngine.Random.Range(0, mRandomEnemyList.Count);
            enemyName = mRandomEnemyList[index];
            mRandomEnemyList.Remove(enemyName);
            // Random waves get a linear level. With origin 10, step 2 and wave 5, the level is 20.
            curEnemyLevel = levelOrigion + (waveNum * levelStep);
        }

        newRoad = ShowPoolItem(enemyName).obj;
        // waveNum is raised after the lookups, so the wave shown in the task panel counts from 1.
        waveNum++;
        Data.self.beEndLessBoss = false;
        GamePanel.self.taskShow.SetEndLessWaveStart(waveNum);
        // The enemy group is placed at the player's current z.
        newRoad.transform.position = new Vector3(0, 0, Data.self.CurPlayer.transform.position.z);
    }

    public void SetPlayerComeIn()
    {
        playerComeInEnd = true;
        // All sign distances and moveDistance are measured from this z.
        playerOrigionPosZ = Data.self.CurPlayer.transform.position.z;
    }

    public bool GetIsStationAni()
    {
        return isStationPlayAni;
    }

    public void SetIsStationAni(bool value)
    {
        isStationPlayAni = value;
        if (!value)
            Data.self.CurPlayer.IsDisControl = false;
    }

    GameObject LoadPrefab(string name)
    {
        GameObject obj = null;
        for (int i = 0; i < prefabList.Count; i++)
        {
            if (prefabList[i].name == name)
            {
                obj = prefabList[i];
                break;
            }
        }
        if (obj == null)
        {
            Debug.Log("name is not add to list");
        }
        // A template already in use is cloned, while an inactive template is handed out itself.
        if (obj.activeSelf == true)
        {
            return Instantiate(obj);
        }
        return obj;
    }

    public void SetMissionOver(GameObject obj)
    {
        HidePoolItem(obj);
        isMissionOver = true;
        Data.self.CurPlayer.StartEndlessModePosCalculation();
    }

    public EndlessPrefab ShowPoolItem(string name)
    {
        EndlessPrefab ep = new EndlessPrefab();

        if (poolList.Count > 0)
        {
            // Searching from the end returns the most recently hidden object with that name.
            for (int i = poolList.Count - 1; i >= 0; i--)
            {
                if (poolList[i].name == name)
                {
                    ep = poolList[i];
                    poolList.RemoveAt(i);
                    break;
                }
            }
        }

        if (ep.obj == null)
        {
            ep.obj = LoadPrefab(name);
            ep.name = name;
            // The object is renamed to its pool key, because HidePoolItem recovers the key from
            // obj.name.
            ep.obj.name = name.ToString();
            ep.obj.transform.SetParent(transform);
        }

        ep.obj.SetActive(true);
        activeList.Add(ep);
        if (name == "RoadSigns")
        {
            roadSignsObjList.Add(ep.obj);
        }
        return ep;
    }

    public void HidePoolItem(GameObject poolItemObj, float delay)
    {
        StartCoroutine(HidePoolItemCor(poolItemObj, delay));
    }

    IEnumerator HidePoolItemCor(GameObject poolItemObj, float delay)
    {
        yield return new WaitForSeconds(delay);
        HidePoolItem(poolItemObj);
    }

    public void HidePoolItem(GameObject poolItemObj)
    {
        // Null objects are ignored, for example a station that was never created.
        if (poolItemObj == null)
        {
            return;
        }
        // A fresh wrapper is built from the object's name. The one from ShowPoolItem is only
        // removed from activeList.
        EndlessPrefab ep = new EndlessPrefab();
        ep.obj = poolItemObj;
        ep.name = poolItemObj.name;
        for (int i = 0; i < activeList.Count; i++)
        {
            if (activeList[i].obj == poolItemObj)
            {
                activeList.RemoveAt(i);
                break;
            }
        }

        if (ep.name == "RoadSigns")
        {
            roadSignsObjList.Remove(ep.obj);
        }
        // Hidden objects are put back under this manager and deactivated, ready for ShowPoolItem.
        poolList.Add(ep);
        ep.obj.transform.SetParent(transform);
        ep.obj.SetActive(false);

    }

}

/// <summary>
/// Pairs a pooled object with its pool key.
/// </summary>
public class EndlessPrefab
{
    public GameObject obj;
    public string name;
}

/// <summary>
/// Holds the settings for one fixed station. Its miles are compared with GetPlayerMoveDis, counted
/// from where the previous wave ended.
/// </summary>
[Serializable]
public class SupplyStationClass
{
    [CNName("出现波数")]
    public int waveNum;
    [CNName("位置 屏幕比例")]
    public Vector2 creatPos;
    [CNName("出现距离")]
    public int creatMile;
    [CNName("动画距离")]
    public int animationMile;
    [CNName("显示UI距离")]
    public int showPanelMile;
    [CNName("销毁距离")]
    public int destoryMile;
    [CNName("路牌调整")]
    public int fixMile;
    [CNName("类型")]
    public StationType type;
}

/// <summary>
/// Holds min and max ranges for random stations, each drawn with int Random.Range, which excludes
/// the max.
/// </summary>
[Serializable]
public class SupplyRandomStationClass
{
    [CNName("出现波数，左值,不能填0")]
    public int waveNumMin;
    [CNName("出现波数，右值,不能填0")]
    public int waveNumMax;
    [CNName("位置 屏幕比例")]
    public Vector2 creatPos;
    [CNName("出现距离,左值")]
    public int creatMileMin;
    [CNName("出现距离，右值")]
    public int creatMileMax;
    [CNName("动画距离，左值")]
    public int animationMileMin;
    [CNName("动画距离，右值")]
    public int animationMileMax;
    [CNName("UI距离，左值")]
    public int showPanelMileMin;
    [CNName("UI距离，右值")]
    public int showPanelMileMax;
    [CNName("销毁距离,左值")]
    public int destoryMileMin;
    [CNName("销毁距离,右值")]
    public int destoryMileMax;
    [CNName("路牌调整")]
    int fixMile;
    [CNName("类型")]
    public StationType[] type;
}

[Serializable]
public class CloudMoveClass
{
    public GameObject cloudObj;
    public float originalSpeed;
    public float acceleration;
    public float fromPosInScreen;
    public float toPosInScreen;
    /// <summary>
    /// CloudMove wraps a cloud only when direction is 1 or -1.
    /// </summary>
    public float direction;

    public float curSpeed;
}

/// <summary>
/// isShow is set once a configured sign has been placed, so each entry is shown a single time.
/// </summary>
[Serializable]
public class DistanceClass
{
    public int dis;
    [HideInInspector]
    public bool isShow;
}
