/*
 * Binds a native Android SDK class to a static Unity component. Awake initializes it with the
 * current activity, and Pause forwards a game-pause call to it.
 */
using UnityEngine;

public class BaiduInit : MonoBehaviour
{

    public static BaiduInit self;

    private AndroidJavaClass mJavaClass;

    void Start()
    {

    }

    void Awake()
    {
        self = this;
        Initialize();
    }

    void Update()
    {

    }

    #region 初始化
    public void Initialize()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("Baiduint Initialize");
            mJavaClass = new AndroidJavaClass("com.dorteza.baidusdk.api.BaiDuSDKAPI");
            using (AndroidJavaClass jc_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = jc_player.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // The extra true is passed through to the native init call as its third
                    // argument.
                    mJavaClass.CallStatic("init", activity, true);
                }
            }
        }
    }
    #endregion

    #region 暂停
    /// <summary>
    /// Like every call on mJavaClass, this needs the Android-only Initialize to have run first.
    /// </summary>
    public void Pause()
    {
        mJavaClass.CallStatic("gamePause");
    }
    #endregion
}
