/*
 * A singleton that survives scene loads and spawns, counts and recycles rabbits. Init clears the
 * lists and counts and re-arms the first-appearance sounds. SummonRabbit enforces the cap, raises
 * the counts and reuses a despawned object before instantiating a new one. DeSpawnRabbit lowers
 * the counts and queues the rabbit for reuse, and Clear destroys that queue. GetBornPos turns the
 * per-type count into a formation slot, and LateUpdate carries the slots along with the player.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of multipliers, chosen by how many rabbits of a type are counted.
/// </summary>
[System.Serializable]
public class RabbitNumRate
{
    [CNName("攻击 比率")]
    public float attackRate = 0;
    [CNName("血量 比率")]
    public float hpRate = 0;
    [CNName("特殊攻击比率")]
    public float specialNum = 0;

}

public class RabbitMgr :MonoBehaviour
{
    [CNName("同屏最大存在兔子数")]
    public int maxNum;
    int curRabbitNum;

    public List<RabbitBase> allRabbit = new List<RabbitBase>();
    List<RabbitBase> spawnRabbits = new List<RabbitBase>();
    public static RabbitMgr Instance;

    
    public List<RabbitBase> rabbitList = new List<RabbitBase>();
    public List<RabbitNumRate> rateList = new List<RabbitNumRate>();

    public Transform bornTarParent;
    public RabbitBornTra[] bornTarXtt;
    public RabbitBornTra[] bornTarNtt;
    public RabbitBornTra[] bornTarLtt;
    public RabbitBornTra[] bornTarMtt;
    public RabbitBornTra[] bornTarFtt;
    public RabbitBornTra[] bornTarGoldXtt;

    public RabbitBornTra[] allLandPos;
    public RabbitBornTra[] allSkyPos;


    /// <summary>
    /// Per-type counts indexed by rabbit id, with six slots. They pick both the slot in GetBornPos
    /// and the rate row in GetRateData.
    /// </summary>
    int[] singleNum;
    bool isFirst;

    public GameObject firstComeObj;

    bool[] isFirstRabbitPerType;

    public AudioClip[] rabbitComeInAC;
    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
      
        singleNum = new int[6];

        // The array is sized from allRabbit, so PlayFirstRabbitComeIn needs an id below
        // allRabbit.Count.
        isFirstRabbitPerType = new bool[allRabbit.Count];

    }
    public void Init()
    {
        singleNum = new int[6];

        rabbitList.Clear();
        spawnRabbits.Clear();
        curRabbitNum = 0;
        isFirst = true;

        for (int i = 0; i < isFirstRabbitPerType.Length; i++)
        {
            isFirstRabbitPerType[i] = true;
        }

        attributeAdded = false;

        playerHpAdd = 0;
        playerAttackAdd = 0;
        playerId = -1;
    }

    public void PlayFirstRabbitComeIn(int id)
    {
        //播放首次登场音效
        if (isFirstRabbitPerType[id])
        {
            if (id < rabbitComeInAC.Length)
            {
                SoundEffectMgr.self.SetPlayEffectAC(rabbitComeInAC[id]);
            }
            isFirstRabbitPerType[id] = false;
        }
    }
    /// <summary>
    /// Returns null once rabbitList holds maxNum rabbits. Otherwise it raises the total and
    /// per-type counts, then reuses a despawned rabbit or instantiates the prefab.
    /// </summary>
    public GameObject SummonRabbit(int id)
    {
        //设置单类兔子数量
        if (rabbitList.Count >= maxNum)
        { return null; }


        if (rabbitList.Count < maxNum)
        {
            curRabbitNum++;
            singleNum[id]++;
        }
        else
        {
            Debug.Log("rabbit num is max");
        }

        if (id > allRabbit.Count - 1)
           return null;
           
        string rabbitName = allRabbit[id].gameObject.name;

        GameObject obj = null;
        //先对象池
        for (int i = 0; i < spawnRabbits.Count; i++)
        {
            // Matches by name containment because Instantiate adds a (Clone) suffix to copies. A
            // rabbit with isDirectShow is left inactive.
            if (spawnRabbits[i].gameObject != null && spawnRabbits[i].gameObject.name.Contains(rabbitName))
            {
                obj = spawnRabbits[i].gameObject;
                spawnRabbits.RemoveAt(i);

                if (!obj.GetComponent<RabbitBase>().isDirectShow)
                {
                    obj.SetActive(true);
                }

                return obj;
            }
        }


        obj = Instantiate(allRabbit[id].gameObject) as GameObject;
         
        // The general arrival sound plays once per Init. Sounds play only for newly instantiated
        // rabbits.
        if (isFirst)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_RabbitFirstComeInAC);
            isFirst = false;
        }

        if (!obj.GetComponent<RabbitBase>().isDirectShow)
        {
            obj.SetActive(true);

            PlayFirstRabbitComeIn(id);
        }
        
        return obj;      
    }

    public void LateUpdate()
    {
        if (Data.self.CurPlayer != null)
        {
            // LateUpdate runs after Update, so the slots under bornTarParent follow the player's
            // final position for the frame.
            bornTarParent.position = Data.self.CurPlayer.myTF.position;
        }
    }
    public void DeSpawnRabbit(RabbitBase rb)
    {
        rb.gameObject.SetActive(false);
        // Counts drop only while rabbitList is non-empty. The rabbit itself is always deactivated
        // and queued for reuse.
        if (rabbitList.Count > 0)
        {
            curRabbitNum--;
            singleNum[rb.id]--;
        }
        else
        {
            Debug.Log("rabbit num is 0");
        }
        rabbitList.Remove(rb);
        spawnRabbits.Add(rb);
    }

    public void Clear()
    {
        for (int i = 0; i < spawnRabbits.Count; i++)
        {
            Destroy(spawnRabbits[i].gameObject);
        }
        spawnRabbits.Clear();
    }
    public RabbitBornTra GetBornPos(int id,RabbitBase rb)
    {
        RabbitBornTra bornPos = null;

        RabbitBornTra[] rTra = GetBornTraList(id);
        // singleNum[id] is a 1-based index into this type's slot list, so it must be at least 1.
        // Example: the second rabbit of a type with four slots gets rTra[1].
        if (singleNum[id] <= rTra.Length)
        {
            bornPos = rTra[singleNum[id] - 1];
            //已经有了同类兔子占用代表我要排到他前面去，让他重新占位
            if (bornPos != null && bornPos.rabbit == rb)
            {
                return bornPos;
            }
            else if (bornPos != null && bornPos.rabbit != null && bornPos.rabbit.id != id && GetTransOrder(bornPos.rabbit.id, bornPos.myTransform) > GetTransOrder(id, bornPos.myTransform))
            {


                //原来兔子去取一个没被占用的位置
                RabbitBornTra[] rTra0 = GetBornTraList(bornPos.rabbit.id);
                for (int i = 0; i < rTra0.Length; i++)
                {
                    if (rTra0[i].rabbit == null)
                    {
                        rTra0[i].rabbit = bornPos.rabbit;
                        bornPos.rabbit.moveTar = rTra0[i].myTransform;
                        //成功挤走
                        return bornPos;
                    }
                }
            }
            else if(bornPos != null && bornPos.rabbit != null)
            {

                //原来兔子去取一个没被占用的位置
                RabbitBornTra[] rTra0 = GetBornTraList(bornPos.rabbit.id);
                // Otherwise the first free slot from the occupant's type list is offered instead.
                for (int i = 0; i < rTra0.Length; i++)
                {
                    if (rTra0[i].rabbit == null)
                    {
                        return rTra0[i];
                    }
                }
            }
            else
            {
                return bornPos;
            }
        }
        else
        {
            //去最后
            if (id == 0 || id == 1 || id == 2 || id == 3   || id == 6)
            {
                // Once a type outgrows its list, ids 0, 1, 2, 3 and 6 take the first free land
                // position and other ids the first free sky position.
                for (int i = 0; i < allLandPos.Length; i++)
                {
                    if (allLandPos[i].rabbit == null)
                    {
                        return allLandPos[i];
                    }
                }
            }
            else
            {
                for (int i = 0; i < allSkyPos.Length; i++)
                {
                    if (allSkyPos[i].rabbit == null)
                    {
                        return allSkyPos[i];
                    }
                }
            }
        }
        return null;
    }

    int GetTransOrder(int id,Transform tar)
    {
        RabbitBornTra[] rTra = GetBornTraList(id);
        for (int i = 0; i < rTra.Length; i++)
        {
            if (rTra[i].myTransform == tar)
            {
                return i;
            }
        }
        return 99;
    }
    /// <summary>
    /// Ids outside 0 to 5 get null.
    /// </summary>
    public RabbitBornTra[] GetBornTraList(int id)
    {
        //旋转兔 4
        if (id == 0)
        {
            return bornTarXtt;
        }
        //粘性兔 2 
        else if (id == 1)
        {
            return bornTarNtt;
        }
        //旗帜兔 3 
        else if (id == 2)
        {
            return bornTarFtt;
        }
        //滚动兔 1
        else if (id == 3)
        {
            return bornTarMtt;
        }
        //螺丝兔 1 
        else if (id == 4)
        {
            return bornTarLtt;
        }
        else if (id == 5)
        {
            return bornTarGoldXtt;
        }
        return null;
        
    }

    public int GetRabbitNum(int id)
    {
        if (singleNum.Length <= id)
        {
            return 0;
        }
        return singleNum[id];
    }

     
    /// <summary>
    /// Draws spheres at bornTarParent as well, since GetComponentsInChildren includes the root.
    /// </summary>
    public void OnDrawGizmos()
    {
        Transform[] trafs = bornTarParent.GetComponentsInChildren<Transform>();
        foreach (var item in trafs)
        {
            Gizmos.DrawSphere(item.position, 2);
        }
    }

    /// <summary>
    /// 获取当前兔子比率数据
    /// </summary>
    public RabbitNumRate GetRateData(int id)
    {
        // Example: three rabbits of this id return rateList[2]; none returns null.
        if (singleNum[id] > 0)
        {
            return rateList[singleNum[id] - 1];
        }
        return null;

    }

    public void RabbitShow()
    {
        for (int i = 0; i < rabbitList.Count; i++)
        {
            rabbitList[i].DirectShow();
        }
    }

    public void ShowRabbitWin()
    {
        for (int i = 0; i < rabbitList.Count; i++)
        {
            rabbitList[i].SetState(RabbitBase.StateEnum.WinPre);
        }
    }

    public float GetCd(int id)
    {
        // Same two-stage growth as bullet damage. Example: base 10, add1 -0.2, add2 -0.1 and level
        // 13 give 10 - 2 - 0.3 = 7.7.
        int lv=GameDataSave.GetLevel(RoleType.T_Sheep,id);
        if(lv<=10)
        {
            return (float)Data.self.PlayerPropertys[id].SummonCdBase+(float)Data.self.PlayerPropertys[id].SummonCdAddWithLevel1*lv;
        }
        else
        {
            return (float)Data.self.PlayerPropertys[id].SummonCdBase+(float)Data.self.PlayerPropertys[id].SummonCdAddWithLevel2*(lv-10)+(float)Data.self.PlayerPropertys[id].SummonCdAddWithLevel1*10;
        }


    }

    /// <summary>
    /// Run state that is not serialized and is reset by Init, which sets playerId to -1.
    /// </summary>
    [System.NonSerialized]
    public bool attributeAdded = false;
    [System.NonSerialized]
    public float playerHpAdd = 0;
    [System.NonSerialized]
    public float playerAttackAdd = 0;
    [System.NonSerialized]
    public int playerId;

}
