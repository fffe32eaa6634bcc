/*
 * Object pool keyed by prefab name. Each Target holds a prefab, a holder transform under the pool
 * and a list of instances, and any inactive instance counts as free. Awake indexes the configured
 * targets and creates their holders. After preSpawnDelaytime, Update instantiates up to
 * preSpawnNumWithFrame instances per frame until each target reaches preSpawnNum. SetSpawn reuses
 * or creates an instance, and the static SetRecycleOrDestroy sends an instance back to its holder
 * through the PoolSign added when it was instantiated.
 */
using System.Collections.Generic;
using BRARIRA.Pooling;
using UnityEngine;
using System.Collections;

public class Pool : MonoBehaviour
{
    [System.NonSerialized]
    public Transform myTF;

    /// <summary>
    /// True when the pool object has a RectTransform; holders then get RectTransforms, and
    /// SetParent keeps local rather than world placement.
    /// </summary>
    private bool isRectTransform;
    public bool isDontDestroyOnLoad;
    public float preSpawnDelaytime;
    public List<Target> targets;


    private int curPreSpawnNumWithFrame;
    public int preSpawnNumWithFrame = 1;

    /// <summary>
    /// Maps each prefab name to its index in targets; Dictionary.Add throws if two serialized
    /// targets share a prefab name.
    /// </summary>
    private Dictionary<string, int> targetDic = new Dictionary<string, int>();

    /// <summary>
    /// Index of the target Update is pre-spawning; it only moves forward.
    /// </summary>
    private int curPreSpawnTargetsI;
    public bool isPreSpawn;

    #region MonoBehaviour
    protected void Awake()
    {
        myTF = transform;

        if (GetComponent<RectTransform>() != null)
        {
            isRectTransform = true;
        }

        for (int i = 0; i < targets.Count; i++)
        {
            targetDic.Add(targets[i].Obj.name, i);

            if (isRectTransform)
            {
                targets[i].spawnParentTF = new GameObject(targets[i].Obj.name).AddComponent<RectTransform>().transform;
            }
            else
            {
                targets[i].spawnParentTF = new GameObject(targets[i].Obj.name).transform;
            }

            targets[i].spawnParentTF.SetParent(myTF, !isRectTransform);
        }
        move = GetComponent<MoveWithPlatform>();
    }

    protected void Start()
    {
        if (isDontDestroyOnLoad)
        {
            DontDestroyOnLoad(gameObject);
        }
        StartCoroutine(StartPreSpawn(preSpawnDelaytime));
    }

    IEnumerator StartPreSpawn(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // Pre-spawning turns on only if a target remains, so with an empty targets list it stays
        // off.
        if (curPreSpawnTargetsI < targets.Count)
            isPreSpawn = true;
    }

    protected void Update()
    {
        if (isPreSpawn == true && targets.Count > 0)
        {
            curPreSpawnNumWithFrame = 0;
            // Each step either adds one instance or moves to the next target, and both use up the
            // per-frame budget. For example, with a budget of 3 and a target needing 2 more, one
            // frame adds 2 and then advances.
            while (curPreSpawnNumWithFrame < preSpawnNumWithFrame)
            {
                if (targets[curPreSpawnTargetsI].spawnObjs.Count < targets[curPreSpawnTargetsI].preSpawnNum)
                {
                    // Passing true makes SetAddObj activate the new instance once before
                    // deactivating it, so its activation callbacks run now rather than at first
                    // spawn.
                    targets[curPreSpawnTargetsI].SetAddObj(isRectTransform, isPreSpawn);
                }
                else
                {
                    curPreSpawnTargetsI++;
                    if (curPreSpawnTargetsI >= targets.Count)
                    {
                        isPreSpawn = false;
                        return;
                    }
                }
                curPreSpawnNumWithFrame++;
            }
        }
    }
    #endregion

    public GameObject SetSpawn(GameObject obj, Vector3 position)
    {
        return SetSpawn(obj, position, Quaternion.identity);
    }

    public GameObject SetSpawn(GameObject obj, Vector3 position, Quaternion rotation, Transform parentTF = null, bool isAutoShow = true)
    {
        int targetI = 0;
        // An unknown prefab is registered on first use, with a new holder and one instance. Its
        // index is the dictionary count, which matches its slot in targets because both grow
        // together.
        if (!targetDic.TryGetValue(obj.name, out targetI))
        {
            targetI = targetDic.Count;
            targetDic.Add(obj.name, targetI);

            Target target = new Target();
            target.Obj = obj;

            if (isRectTransform)
            {
                target.spawnParentTF = new GameObject(target.Obj.name).AddComponent<RectTransform>().transform;
            }
            else
            {
                target.spawnParentTF = new GameObject(target.Obj.name).transform;
            }

            target.spawnParentTF.SetParent(myTF, !isRectTransform);

            target.SetAddObj(isRectTransform, false);
            targets.Add(target);
        }
        return targets[targetI].SetSpawn(position, rotation, parentTF, isRectTransform, isAutoShow);
    }

    public void SetHideAll()
    {
        for (int i = 0; i < targets.Count; i++)
        {
            for (int j = 0; j < targets[i].spawnObjs.Count; j++)
            {
                // A destroyed entry is removed, and j steps back so the element that shifted into
                // slot j is not skipped.
                if (targets[i].spawnObjs[j] != null)
                {
                    if (targets[i].spawnObjs[j].activeInHierarchy)
                    {
                        targets[i].spawnObjs[j].SetActive(false);
                    }
                }
                else
                {
                    targets[i].spawnObjs.RemoveAt(j);
                    j--;
                }
            }
        }
    }

    [System.NonSerialized]
    public MoveWithPlatform move;

    [System.Serializable]
    public class Target
    {
        public GameObject Obj;
        public int preSpawnNum;

        /// <summary>
        /// Holder under the pool where idle instances are parented; it is created in Awake or when
        /// the prefab is first spawned.
        /// </summary>
        internal Transform spawnParentTF;
        internal List<GameObject> spawnObjs = new List<GameObject>();
        /// <summary>
        /// curI is a rotating cursor, so each search resumes after the last instance handed out;
        /// startI records where the current search began.
        /// </summary>
        private int curI;
        private int startI;

        public void SetAddObj(bool isRTF, bool isPreLoad = false)
        {
            GameObject insObj = GameObject.Instantiate(Obj);
            // PoolSign records the holder, so the static SetRecycleOrDestroy can send the instance
            // back without a Pool reference.
            insObj.AddComponent<PoolSign>().spawnParentTF = spawnParentTF;
            // Appends the instance's list index to the clone's name.
            insObj.name += spawnObjs.Count;
            insObj.transform.SetParent(spawnParentTF, !isRTF);
            if (isPreLoad) insObj.SetActive(true);
            insObj.SetActive(false);

            spawnObjs.Add(insObj);
        }

        /// <summary>
        /// Replaces a destroyed entry in place with a fresh inactive instance, keeping the indices
        /// of other instances unchanged.
        /// </summary>
        private GameObject SetFixMissObj(int SpawnObjsI, bool isRTF)
        {
            GameObject insObj = GameObject.Instantiate(Obj);
            insObj.AddComponent<PoolSign>().spawnParentTF = spawnParentTF;
            insObj.name += SpawnObjsI;
            insObj.transform.SetParent(spawnParentTF, !isRTF);
            insObj.SetActive(false);
            spawnObjs[SpawnObjsI] = insObj;

            return spawnObjs[SpawnObjsI];
        }

        public GameObject SetSpawn(Vector3 position, Quaternion rotation, Transform parentTF, bool isRTF, bool isAutoShow)
        {
            Transform insTF = SetFindHideObj(isRTF).transform;
            insTF.position = position;
            insTF.rotation = rotation;
            if (parentTF == null)
            {
                if (insTF.parent != spawnParentTF)
                {
                    insTF.SetParent(spawnParentTF, !isRTF);
                }
            }
            else
            {
                insTF.SetParent(parentTF, !isRTF);
            }
            // With isAutoShow false the object is returned inactive and still counts as free, so
            // another SetSpawn can hand it out until the caller activates it.
            if (isAutoShow == true)
            {
                insTF.gameObject.SetActive(true);
            }
            return insTF.gameObject;
        }

        private GameObject SetFindHideObj(bool isRTF)
        {

            // Scans from curI to the end, then wraps from 0 up to startI; the first inactive or
            // destroyed slot wins, and curI ends just past it. For example, with 4 instances, curI
            // 2 and only slot 0 free, slots 2 and 3 are checked, then slot 0 is returned and curI
            // becomes 1.
            startI = curI;
            while (curI < spawnObjs.Count)
            {
                if (spawnObjs[curI] != null)
                {
                    if (!spawnObjs[curI].activeInHierarchy)
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);
                }
                curI++;
            }
            curI = 0;
            while (curI < startI)
            {
                // The list can shrink when SetHideAll drops destroyed entries, so startI may lie
                // past its end.
                if (curI >= spawnObjs.Count)
                {
                    break;
                }
                if (spawnObjs[curI] != null)
                {
                    if (!spawnObjs[curI].activeInHierarchy)
                    {
                        curI++;
                        return spawnObjs[curI - 1];
                    }
                }
                else
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);
                }
                curI++;
            }
            // No free slot was found, so the list grows by one instance and the cursor restarts at
            // 0.
            SetAddObj(isRTF);
            curI = 0;
            return spawnObjs[spawnObjs.Count - 1];
        }
    }

    /// <summary>
    /// An object carrying PoolSign is reparented to its holder and deactivated, which marks it
    /// free; any other object is destroyed.
    /// </summary>
    public static void SetRecycleOrDestroy(GameObject obj)
    {
        PoolSign poolSign = obj.GetComponent<PoolSign>();
        if (poolSign != null)
        {
            if (obj.transform.parent != poolSign.spawnParentTF)
            {
                obj.transform.SetParent(poolSign.spawnParentTF);
            }
            obj.SetActive(false);
        }
        else
        {
            Destroy(obj);
        }
    }

    /// <summary>
    /// Moves a pooled object back under its holder without deactivating it; objects without
    /// PoolSign are left as they are.
    /// </summary>
    public static void SetReturn(GameObject obj)
    {
        PoolSign poolSign = obj.GetComponent<PoolSign>();
        if (poolSign != null)
        {
            if (obj.transform.parent != poolSign.spawnParentTF)
            {
                obj.transform.SetParent(poolSign.spawnParentTF);
            }
        }
    }
}
