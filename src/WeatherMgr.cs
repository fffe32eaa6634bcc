/*
 * Scene-spanning manager for weather, fog and sky, reached through the static Instance set in
 * Awake. SetWeather loads a prefab from Resources, reuses pooled clones with the same name and
 * spawns more as needed. Update then blends snow into the material list along curves and
 * periodically places leaf effects on screen. HideAllWeather hides the pool and starts a snow
 * blend-out. ChangeFog/BackFog and ChangeSky/BackSky start coroutines that lerp the RenderSettings
 * fog and a sky material's _MyColor over a given time. Callers such as FogTrigger and
 * SingleWeather use Instance directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Settings for one leaf emitter, plus its hidden runtime timer and lazily created effect object.
/// </summary>
[System.Serializable]
public class LeafEffet
{
    [CNName("落叶特效屏幕比列 Y轴")]
    public float leafEffectPosY;
    [CNName("落叶特效出现的间隔")]
    public float leafEffectInterval = 10f;
    [CNName("落叶特效存在时间")]
    public float leafEffectExitTime = 2f;
    [CNName("落叶特效屏幕比列Z轴Min")]
    public float leafEffectPosZMin = 0.3f;
    [CNName("落叶特效屏幕比列Z轴Max")]
    public float leafEffectPosZMax = 0.7f;
    [HideInInspector]
    public float leafEffectTime = 0;
    [HideInInspector]
    public GameObject leafEffectObj;
}

public class WeatherMgr : MonoBehaviour {


    /// <summary>
    /// Holds every weather clone ever spawned, of every type. SetWeather toggles entries rather
    /// than destroying them.
    /// </summary>
    List<GameObject> weatherPool = new List<GameObject>();
    private Vector3 weatherFixPos = Vector3.zero;
    public static WeatherMgr Instance;
    public bool isWeather = false;
    public weatherType curType;

    public Shader snowTreeShader;
    public Shader cutoutShader;
    public Shader snowTextureShader;
    public AnimationCurve snowComeCurve;
    public AnimationCurve snowExitCurve;

    public GameObject leafEffect;

    /// <summary>
    /// While set, Update runs DoSnowExit every frame until the exit curve reaches 0.
    /// </summary>
    private bool isExitSnow;

    public Texture2D[] lightMap;

    [HideInInspector]
    public List<Material> materiaTreelList = new List<Material>();
    public List<Material> materialTextureList = new List<Material>();

    /// <summary>
    /// True only when the last SetWeather call changed the type; it gates the snow blend-in.
    /// </summary>
    bool isChangeTexture;

    Material skyMaterial;

    /// <summary>
    /// Time along the current snow curve. It is reset by SetWeather, by HideAllWeather and when the
    /// exit finishes.
    /// </summary>
    float snowTime;
    private Color endFogColor;
    /// <summary>
    /// Fog colour captured on the first ChangeFog; BackFogCor fades back to it.
    /// </summary>
    private Color startFogColor;

    float changeFogTime = 1f;
    float changeSkyTime = 1f;
    float mChangeFogTime;
    float mChangeSkyTime;
    /// <summary>
    /// Not reset by Init, so the original fog colour is captured only once per manager.
    /// </summary>
    private bool isFirst;
    [HideInInspector]
    public bool isFog;
    [HideInInspector]
    public FogTrigger curFogTrigger;
    [HideInInspector]
    public bool isSky;

    Color curskyColor;

    [CNName("人物的偏移")]
    public float leafEfecetDeviation = 10f;

    /// <summary> 落叶特效 </summary>
    public List<LeafEffet> leafEffectListData = new List<LeafEffet>();

    void Awake()
    {
        Instance = this;
        // Keeps the manager alive across scene loads.
        DontDestroyOnLoad(this);
        Init();
    }

    public void Init()
    {
        isWeather = false;
        curType = weatherType.Null;

        // Moves every texture material onto snowTextureShader and sets _Num to 0.
        for(int i=0;i<materialTextureList.Count;i++)
        {
            if (materialTextureList[i].shader != snowTextureShader)
            {
                materialTextureList[i].shader = snowTextureShader;
            }
            materialTextureList[i].SetFloat("_Num", 0);
        }

        // Only empties the list; the clones themselves are not destroyed here.
        weatherPool.Clear();
        curFogTrigger = null;
    }

    void Start()
    {
    }

    void Update()
    {
        // Without a player, weather effects stop, and they stay stopped until the next SetWeather.
        if (Data.self.CurPlayer == null)
        {
            isWeather = false;
        }
        if (isWeather)
        { 
            StartWeatherEffect();
        }
        if (isExitSnow)
        {
            DoSnowExit();
        }
    }

    #region weather


    public void SetWeather(weatherType type, int _num, Vector3 pos,bool isBig=false)
    {
        int creatNum = 0;
        // For example, Snow with isBig loads "Weather/Snow_big", and without isBig it loads
        // "Weather/Snow".
        string path = type.ToString() +(isBig== false ?string.Empty:"_big");
        GameObject prefab = Resources.Load("Weather/" + path) as GameObject;
        // The base z comes from the start point, or 0 when there is none.
        weatherFixPos = new Vector3(0, 0, Data.self.curStartPoint ? Data.self.curStartPoint.transform.position.z : 0);

        Vector3 characterPos = Data.self.CurPlayer.transform.position;
        // If the player is further ahead of the start than TheCameraZArea, the base moves to the
        // camera's z. For example, start 0, player 80 and area 50 give the camera's z.
        if (characterPos.z - weatherFixPos.z > CameraMgr.self.TheCameraZArea)
        {
            weatherFixPos = new Vector3(0, 0, CameraMgr.self.transform.position.z);
        }

        //找到池子中的同名的天气，并用他们配置资源。
        for (int i = 0; i < weatherPool.Count; i++)
        {
            // Pooled objects are matched by their clone name. Non-matching ones, and matching ones
            // beyond the count needed, are hidden.
            if (creatNum < _num && weatherPool[i].name == prefab.name + "(Clone)")
            {
                weatherPool[i].SetActive(true);
                // Copy k sits at the base plus 100·k on z plus pos. With num 3, the copies are at
                // z offsets 0, 100 and 200.
                weatherPool[i].transform.position = weatherFixPos + new Vector3(0, 0, 100 * creatNum) + pos;
                creatNum++;
            }
            else
            {
                weatherPool[i].SetActive(false);
            }
        }


        if (creatNum < _num)//不够了，加载新的
        {
            for (int i = 0; i < _num - creatNum; i++)
            {
                GameObject _newGameObject = GameObject.Instantiate(prefab);
                // New copies continue the spacing. If 1 copy was reused and num is 3, the new ones
                // get offsets 100 and 200.
                _newGameObject.transform.position = weatherFixPos + new Vector3(0, 0, 100 * (creatNum + i)) + pos;
                weatherPool.Add(_newGameObject);
            }
        }

        // Repeating the same type does not restart the snow blend-in.
        if (curType == type)
        {
            isChangeTexture = false;
        }
        else
        {
            isChangeTexture = true;
        }
        // Leaving snow for another type starts the blend-out in Update.
        if (curType == weatherType.Snow && curType!=type)
        {
            isExitSnow = true;
            
        }
        curType = type;
        isWeather = true;

        snowTime = 0;
    }

    void StartWeatherEffect()
    {
        if (Data.self.CurPlayer == null)
        {
            return;
        }

        if (curType == weatherType.Snow)
        {
            if (isChangeTexture)
            {
                // While snow is the new type, _MixNum on every texture material follows
                // snowComeCurve over elapsed time.
                snowTime += Time.deltaTime;
                for (int i = 0; i < materialTextureList.Count; i++)
                {
                    materialTextureList[i].SetFloat("_MixNum", snowComeCurve.Evaluate(snowTime));
                   
                }
            }          
        }

        if (curType == weatherType.Leaf)
        {
            for (int i = 0; i < leafEffectListData.Count; i++)
            {
                leafEffectListData[i].leafEffectTime += Time.deltaTime;
                // The first spawn comes after the interval alone. After that, the effect's visible
                // time is added: with interval 10 and exit time 2, the effect reappears every 12
                // seconds.
                if (leafEffectListData[i].leafEffectTime> leafEffectListData[i].leafEffectInterval+ (leafEffectListData[i].leafEffectObj==null? 0f : leafEffectListData[i].leafEffectExitTime))
                {
                    if (leafEffectListData[i].leafEffectObj == null)
                    {
                        leafEffectListData[i].leafEffectObj = GameObject.Instantiate(leafEffect);
                    }
                    float _posZ = 0f;
                    Vector3 pos = Vector3.zero;
                    int checkNumber = 0;
                    // Picks a viewport x between ZMin and ZMax at height PosY, using the camera's
                    // x position as depth. It retries while the world z falls within
                    // leafEfecetDeviation of the player; with deviation 10 and player z 50, z
                    // values from 40 to 60 are rejected. After 100 tries the last sample is used.
                    while(true)
                    {
                        _posZ = Random.Range(leafEffectListData[i].leafEffectPosZMin, leafEffectListData[i].leafEffectPosZMax);
                        pos = Camera.main.ViewportToWorldPoint(new Vector3(_posZ, leafEffectListData[i].leafEffectPosY, Camera.main.transform.position.x));
                        checkNumber++;
                        if (pos.z > Data.self.CurPlayer.transform.position.z-leafEfecetDeviation
                        && pos.z < Data.self.CurPlayer.transform.position.z + leafEfecetDeviation)
                        {

                        }
                        else
                        {
                            break;
                        }
                        if (checkNumber >= 100)
                        {
                            break;
                        }
                    }
                  
                    leafEffectListData[i].leafEffectObj.transform.position = pos;
                    leafEffectListData[i].leafEffectObj.SetActive(true);
                    leafEffectListData[i].leafEffectTime = 0;
                    // The same effect object is reused and is hidden again once its exit time has
                    // passed.
                    StartCoroutine(AutoHideObj(leafEffectListData[i].leafEffectObj, leafEffectListData[i].leafEffectExitTime));
                }
            }
        }
       
    }

    private void DoSnowExit()
    {
        snowTime += Time.deltaTime;
        for (int i = 0; i < materialTextureList.Count; i++)
        { 
            materialTextureList[i].SetFloat("_MixNum", snowExitCurve.Evaluate(snowTime));
            // Blend-out ends once the exit curve evaluates to exactly 0, clearing the flag and the
            // timer.
            if(snowExitCurve.Evaluate(snowTime)==0)
            {
                isExitSnow = false;
                snowTime = 0;
                break;
            }
        }
    }

    IEnumerator AutoHideObj(GameObject obj,float time)
    {
        yield return new WaitForSeconds(time);
        // The object may have been destroyed during the wait.
        if (obj != null)
        {
            obj.SetActive(false);
        }
    }

    public void HideAllWeather()
    {
        for (int i = 0; i < weatherPool.Count; i++ )
        {
            if (weatherPool[i] != null)
            {
                weatherPool[i].SetActive(false);
            }
        }
        // Hiding while snow is active starts the blend-out.
        if (curType == weatherType.Snow)
        {
            isExitSnow = true;
        }

        curType = weatherType.Null;
        snowTime = 0;
        isWeather = false;
    }

    /// <summary>
    /// Resets the snow blend and the sky tint when the manager is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        for (int i = 0; i < materialTextureList.Count; i++)
        {
            materialTextureList[i].SetFloat("_MixNum", 0);
        }

        if (skyMaterial != null)
        {
            skyMaterial.SetColor("_MyColor", Color.white);
        }

        if (curFogTrigger != null)
        {
            curFogTrigger = null;
        }
    }
    #endregion

    #region Fog SKy

    public void ChangeFog(float delay, float change, Color color)
    {
        if (Data.self.CurPlayer == null)
        {
            return;
        }
        if (!isFirst)
        {
            startFogColor = RenderSettings.fogColor;
            isFirst = true;
        }
        endFogColor = color;
        changeFogTime = change;
        isFog = true;
        // The fog starts changing only after the delay; the colour target and duration are read
        // from the fields while it runs.
        StartCoroutine(ChangeFogCor(delay));
    }

    public void BackFog(float delay, float change)
    {

        if (Data.self.CurPlayer == null)
        {
            return;
        }
        changeFogTime = change;
        // Only acts after a ChangeFog has set isFog, so repeated BackFog calls do nothing.
        // changeFogTime is still updated.
        if (!isFog)
        {
            return;
        }
        isFog = false;
        StartCoroutine(BackFogCor(delay));
    }


    IEnumerator ChangeFogCor(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Starts from the current fog colour, so a second change continues from wherever the fog
        // is.
        Color mStart = RenderSettings.fogColor;

        mChangeFogTime = 0;
        do
        {
            RenderSettings.fogColor = Color.Lerp(mStart, endFogColor, mChangeFogTime / changeFogTime);
            mChangeFogTime += Time.deltaTime;
            // Start distance goes from 100 to 0 over changeFogTime; with a 2-second change it is
            // 50 after 1 second. Color.Lerp clamps its t to 0–1.
            RenderSettings.fogStartDistance = 100 - 100 * (mChangeFogTime / changeFogTime);
            yield return new WaitForEndOfFrame();
        } while (mChangeFogTime < changeFogTime);
    }

    IEnumerator BackFogCor(float delay)
    {
        yield return new WaitForSeconds(delay);
        mChangeFogTime = 0;
        do
        {
            // Fades from the last target colour back to the captured start colour, while the start
            // distance rises from 0 to 100.
            RenderSettings.fogColor = Color.Lerp(endFogColor, startFogColor, mChangeFogTime / changeFogTime);
            RenderSettings.fogStartDistance = 0 + 100 * (mChangeFogTime / changeFogTime);
            mChangeFogTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        } while (mChangeFogTime < changeFogTime);
    }


    public void ChangeSky(float delay, float mTime, Color mSkyColor)
    {
        if (Data.self.CurPlayer == null)
        {
            return;
        }
        changeSkyTime = mTime;
        isSky = true;
        StartCoroutine(ChangeSkyCor(delay, mSkyColor));
    }

    public void BackSky(float mTime)
    {
        if (Data.self.CurPlayer == null)
        {
            return;
        }
        // Unlike BackFog, there is no guard here, so it runs even if no sky change happened.
        isSky = false;
        changeSkyTime = mTime;
        StartCoroutine(BackSky());
    }

    IEnumerator ChangeSkyCor(float delay, Color mSkyColor)
    {
        yield return new WaitForSeconds(delay);

        curskyColor = mSkyColor;

        // The snow sky object is preferred. If neither is found, the loop still waits the full
        // time but tints nothing.
        GameObject skyObj = GameObject.Find("tiankong_snow");
        if (skyObj == null)
        {
            skyObj = GameObject.Find("tiankong");
        }
        if (skyObj != null)
        {
            skyMaterial = skyObj.GetComponent<MeshRenderer>().materials[0];
        }
        else
        {
            skyMaterial = null;
        }

        mChangeSkyTime = 0;
        do
        {
            mChangeSkyTime += Time.deltaTime;
            if (skyMaterial != null)
            {
                // Tints from white toward the requested colour over changeSkyTime.
                skyMaterial.SetColor("_MyColor", Color.Lerp(Color.white, mSkyColor, mChangeSkyTime / changeSkyTime));
            }
            yield return new WaitForEndOfFrame();
        } while (mChangeSkyTime < changeSkyTime);
    }

    IEnumerator BackSky()
    {
        mChangeSkyTime = 0;
        do
        {
            // Uses the material found by the last ChangeSkyCor. Nothing is tinted when the last
            // sky colour was white.
            if (curskyColor != Color.white)
            {
                if (skyMaterial != null)
                {
                    skyMaterial.SetColor("_MyColor", Color.Lerp(curskyColor, Color.white, mChangeSkyTime / changeSkyTime));
                }
            }
            mChangeSkyTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        } while (mChangeSkyTime < changeSkyTime);
    }


    #endregion
}
