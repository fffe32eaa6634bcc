/*
 * Reports start-up funnel steps to a stats server and remembers, per app version, which steps
 * succeeded. Awake registers the instance, keeps it across scenes and loads the version, app id,
 * channel id and device id from PlayerPrefs. If any of these is missing, it reads
 * config.properties from StreamingAssets in a coroutine and, on Android, queries the package
 * manager and phone service. SendStep skips steps already flagged in PlayerPrefs, posts a form for
 * the rest, and flags a step only after an error-free reply.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;


public class StepLoggerManager : MonoBehaviour
{
    private static StepLoggerManager _instance;
    /// <summary>
    /// Lazy accessor: uses the instance registered in Awake, else one found in the scene, else a
    /// new persistent GameObject whose added component registers itself in Awake.
    /// </summary>
    public static StepLoggerManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<StepLoggerManager>();
                if (_instance == null)
                {
                    var go = new GameObject("StepLoggerManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<StepLoggerManager>();
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// App version code; 0 means unknown and triggers the lookups in Awake. It is also part of each
    /// step's saved flag key.
    /// </summary>
    private int version = 0;

    public string appId = "-1";
    private string channelId = "0";
    private string imei = string.Empty;
    public bool printSendData = false;


    private static object lockObj = new object();

    IEnumerator ReadConfig()
    {
        WWW www = new WWW(Application.streamingAssetsPath+"/config.properties");
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            MemoryStream stream = new MemoryStream(www.bytes);
            StreamReader reader = new StreamReader(stream);
            string text = reader.ReadToEnd();

            // Each non-empty line is read as key=value, with the value cut at any further '='.
            // Example: "versionCode=12" sets version to 12 and saves "12".
            string[] temps = text.Split(new string[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string temInfo in temps)
            {
                string[] configInfo = temInfo.Split('=');

                if (configInfo[0] == "channel-id")
                {
                    channelId = configInfo[1];
                    PlayerPrefs.SetString("channelId", channelId);
                }
                else if (configInfo[0] == "IMEI")
                {
                    imei = configInfo[1];
                    PlayerPrefs.SetString("imei", imei);
                }
                else if (configInfo[0] == "App_ID")
                {
                    appId = configInfo[1];
                    PlayerPrefs.SetString("appId", appId);
                }
                else if (configInfo[0] == "versionCode")
                {
                    int.TryParse(configInfo[1], out version);
                    PlayerPrefs.SetString("version", configInfo[1]);
                }
            }
        }
        PlayerPrefs.Save();
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(this.gameObject);
        string versionStr = PlayerPrefs.GetString("version", "0");
        int.TryParse(versionStr, out version);
        appId = PlayerPrefs.GetString("appId", string.Empty);
        channelId = PlayerPrefs.GetString("channelId", string.Empty);
        imei = PlayerPrefs.GetString("imei", string.Empty);
        Debug.Log("version = " + version);
        Debug.Log("channelId = " + channelId);
        Debug.Log("imei = " + imei);
        Debug.Log("appId = " + appId);
        // The coroutine runs until its request yields, then the Android lookups below run at once.
        // Config values that arrive later overwrite what those lookups set.
        if (version <= 0
            || string.IsNullOrEmpty(channelId)
            || string.IsNullOrEmpty(imei)
            || string.IsNullOrEmpty(appId))
        {
            StartCoroutine(ReadConfig());
            try
            {
                //获取安卓SDK中的Version字段
                if (Application.platform == RuntimePlatform.Android)
                {
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            AndroidJavaObject pm = jo.Call<AndroidJavaObject>("getPackageManager");

                            if (pm != null)
                            {
                                string packName = jo.Call<string>("getPackageName");
                                // Only the in-memory version is updated here, not PlayerPrefs, so
                                // the lookups repeat on the next start unless the config read
                                // saves a version.
                                version = pm.Call<AndroidJavaObject>("getPackageInfo", packName, 0).Get<int>("versionCode");//应用版本号 
                            }

                            AndroidJavaObject phone = jo.Call<AndroidJavaObject>("getSystemService", "phone");
                            if (phone != null)
                            {
                                imei = phone.Call<string>("getDeviceId");
                            }
                            // Falls back to Unity's deviceUniqueIdentifier when the phone service
                            // gives no id.
                            if (string.IsNullOrEmpty(imei))
                            {
                                imei = SystemInfo.deviceUniqueIdentifier;
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("get versionCode error:" + e.Message);
            }
        }
    }

    //发送统计信息
    public void SendStep(int step)
    {
        if (!IsStepSend(step))
        {
            StartCoroutine(Send(step));
        }
    }

    IEnumerator Send(int step)
    {
        lock (lockObj)
        {
            WWWForm form = new WWWForm();
            form.AddField("versionCode", version);
            form.AddField("app_id", appId);
            form.AddField("channel_id", channelId);
            form.AddField("imei", imei);
            form.AddField("type", step);
            form.AddField("mobile", SystemInfo.deviceModel);
            form.AddField("ram", SystemInfo.systemMemorySize);

            WWW www = new WWW("http://stats.example:8100/game/addInitLog", form);
            yield return www;
            // Only an error-free reply flags the step, so a failed post is sent again on the next
            // SendStep for that step.
            if (string.IsNullOrEmpty(www.error))
            {
                SaveStepSaved(step);
                Debug.Log(step + "=>" + www.text);
            }
        }
    }

    private void SaveStepSaved(int step)
    {
        // The key joins step and version with no separator; for example, step 1 at version 23
        // gives "Step_Logger_123".
        PlayerPrefs.SetInt("Step_Logger_" + step + version, 1);
        PlayerPrefs.Save();
    }

    private bool IsStepSend(int step)
    {
        // True only when the flag was saved for this step under the current version, so a new
        // version reports every step again.
        return PlayerPrefs.GetInt("Step_Logger_" + step + version, 0) == 1;
    }
}
