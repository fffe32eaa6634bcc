/*
 * Applies a fog, weather and sky change through the shared WeatherMgr at most once per enable. It
 * fires either when the current player's object enters this collider (only when isUseWaveNum is
 * off) or, when an EnemyCreat sits on the same object, when its wave counter reaches waveNum. Both
 * paths share isTrigger, so whichever fires first blocks the other until the next OnEnable.
 * OnDisable reverses the change: it clears the registered trigger, hides all weather and fades fog
 * and sky back. SetFogChange lets other code run only the fog part, in a direction of its
 * choosing.
 */
using UnityEngine;
using KV;

public class FogTrigger : MonoBehaviour {

    public enum FogTriggerType
    {
        进入,
        退出
    }

    [VisibilityWithBool("isUseFog", true)]
    public FogTriggerType type; 
    [VisibilityWithBool("isUseFog", true)]
    public float delayTime;
    [VisibilityWithBool("isUseFog", true)] 
    public float changeTime = 1f; 
    [VisibilityWithBool("isUseFog", true)] 
    public Color changeColor;

    /// <summary>
    /// Cleared in OnEnable and set by whichever trigger path fires first, so triggerFunc runs at
    /// most once per enable.
    /// </summary>
    bool isTrigger;

    #region weather
    [VisibilityWithBool("isUseWeather", true)]
    public weatherType _weatherType;
    [VisibilityWithBool("isUseWeather", true)]
    public bool isBig;
    [VisibilityWithBool("isUseWeather", true)]
    public int num;
    [VisibilityWithBool("isUseWeather", true)]
    public Vector3 pos;
    [VisibilityWithBool("isUseWeather", true)]
    public float weatherDelay;
    [VisibilityWithBool("isUseWeather", true)]
    public bool isBossCamera = false;
    #endregion

    #region sky
    public bool isChangeSky;
    [VisibilityWithBool("isChangeSky", true)]
    public Color skyColor;
    [VisibilityWithBool("isChangeSky", true)]
    public float skyDelayTime;
    [VisibilityWithBool("isChangeSky", true)]
    public float skyChangeTime = 1f;
    #endregion

    private EnemyCreat ec;
    public bool isUseWaveNum;
    [VisibilityWithBool("isUseWaveNum", true)]
    public int waveNum;
    static System.Action rq;

    [CNName("启用雾化配置")]
    public bool isUseFog = true;
    [CNName("启用天气配置")]
    public bool isUseWeather = true;

    void Start()
    {
    }

    void OnEnable()
    {
        isTrigger = false;
        // Looked up on this same GameObject. When it is absent, Update never fires and only the
        // collider path remains.
        ec = gameObject.GetComponent<EnemyCreat>();
    }

    void Update()
    {
        if (!isTrigger && ec != null)
        {
            // isUseWaveNum is not checked here. For example, waveNum 3 fires when CurWaveI is 2.
            if (ec.CurWaveI + 1 == waveNum)
            {
                triggerFunc();
                isTrigger = true;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (isTrigger) { return; }
        // Only the current player's own GameObject counts; other colliders are ignored.
        if (other.gameObject != Data.self.CurPlayer.gameObject) { return; }
        // When wave timing is chosen, entering the collider does nothing, so the wave check in
        // Update is the only trigger.
        if (isUseWaveNum) { return; }
        isTrigger = true;
        triggerFunc();
    }

    void triggerFunc()
    {
        if (isUseFog)
        {
            // Registers itself as the manager's current fog trigger before starting the fog
            // change.
            WeatherMgr.Instance.curFogTrigger = this;
            if (type == FogTriggerType.进入)
            {
                WeatherMgr.Instance.ChangeFog(delayTime, changeTime, changeColor);
            }
            else if (type == FogTriggerType.退出)
            {
                // Exit ignores delayTime and starts the fog fade back at once.
                WeatherMgr.Instance.BackFog(0f, changeTime);
            }

        }
        // With isBossCamera set, the weather part is skipped, but fog and sky still apply.
        if (isUseWeather&&!isBossCamera)
        {

            if (_weatherType == weatherType.Null)
            {
                // weatherType.Null means clear all weather after weatherDelay instead of spawning
                // any.
                Tool.SetCoroutine(this, () => { WeatherMgr.Instance.HideAllWeather(); }, weatherDelay, false);
            }
            else 
            {
                Tool.SetCoroutine(this, () => { WeatherMgr.Instance.SetWeather(_weatherType, num, pos, isBig); }, weatherDelay, false);
               
            }
        }
        if (isChangeSky)
        {
            WeatherMgr.Instance.ChangeSky(skyDelayTime, skyChangeTime, skyColor);
        }
    }

    void OnDisable()
    {
        // The manager may already be gone, for example when objects are torn down together.
        if (WeatherMgr.Instance != null)
        {
            WeatherMgr.Instance.curFogTrigger = null;
            // Hides weather even if this trigger never fired or has isUseWeather off.
            WeatherMgr.Instance.HideAllWeather();

            if (isUseFog)
            {
                WeatherMgr.Instance.BackFog(0f, changeTime);
            }
            if (isChangeSky)
            {
                WeatherMgr.Instance.BackSky(skyChangeTime);
            }
        }
    }

    /// <summary>
    /// Fog-only counterpart of triggerFunc. The direction comes from the caller, not from type, and
    /// isTrigger is left untouched.
    /// </summary>
    public void SetFogChange(FogTriggerType _type)
    {
        if (isUseFog)
        {
            WeatherMgr.Instance.curFogTrigger = this;
            if (_type == FogTriggerType.进入)
            {
                WeatherMgr.Instance.ChangeFog(delayTime, changeTime, changeColor);
            }
            else if (_type == FogTriggerType.退出)
            {
                WeatherMgr.Instance.BackFog(0f, changeTime);
            }

        }

    }
}
