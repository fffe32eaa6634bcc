/*
 * Wraps a native Android SDK class for Unity. A static reference is stored in Awake, the class is
 * initialized there with the current Unity activity, and a landscape-login flag can be sent to it
 * afterwards.
 */
using UnityEngine;

public class SanLiuLing : MonoBehaviour
{
	
	public static SanLiuLing self;

	#region 获取实例
	
	/// <summary>
	/// Assigned only by Initialize on Android. Otherwise it stays unset.
	/// </summary>
	private AndroidJavaClass mJavaClass;
	#endregion

    void Start()
    {

    }

    void Awake()
    {
        self = this;
        Initialize();
    }

    #region 初始化
    public void Initialize()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("360 Initialize");
            mJavaClass = new AndroidJavaClass("com.dorteza.sdk360.api.SDK360API");
            // The temporary Java proxies are disposed by the using blocks after init has received
            // the activity.
            using (AndroidJavaClass jc_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = jc_player.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClass.CallStatic("init", activity);
                }
            }
        }
    }
    #endregion

    #region 横屏
    /// <summary>
    /// Sends true to the native isLandScapeLogin call. It needs mJavaClass from the Android-only
    /// Initialize.
    /// </summary>
    public void SetLandScape()
    {
        mJavaClass.CallStatic("isLandScapeLogin", true);
    }

    #endregion
}
