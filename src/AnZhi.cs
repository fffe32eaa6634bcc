/*
 * Wraps a native Android SDK class for Unity. It stores a static reference to itself in Awake and
 * initializes the native class with the current Unity activity there.
 */
using UnityEngine;

public class AnZhi : MonoBehaviour
{
	
	public static AnZhi self;
	
	#region 获取实例
	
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
    /// <summary>
    /// mJavaClass is only created on Android. On other platforms it stays unset.
    /// </summary>
    public void Initialize()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("anzhi Initialize");
            mJavaClass = new AndroidJavaClass("com.dorteza.anzhisdk.AnZhiSDK");
            // The using blocks dispose the temporary Java proxies once init has received the
            // activity.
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

    #region 登录
    /// <summary>
    /// This relies on Initialize having created mJavaClass, which only happens on Android.
    /// </summary>
    public void Login()
    {
        mJavaClass.CallStatic("login");
    }
    #endregion
}
