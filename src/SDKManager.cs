/*
 * Bridges the game to the current Android activity. InitSDk runs automatically at startup, creates
 * the persistent sdkManager object through Instance and stores the activity in ao. The public ad
 * and pay methods call named Java methods on ao and swallow any exception. Video and Pay each keep
 * one pending callback, which VideoCallBack and PayCallBack run when invoked. Banner sets
 * IsShowBanner, and LateUpdate reads it every frame.
 */
using UnityEngine;

/// <SDKManager>投放sdk组件管理类</SDKManager>
public class SDKManager : MonoBehaviour
{
    private static System.Object _lock = new System.Object();
    private static SDKManager instance;
    protected static AndroidJavaObject ao;

    private System.Action VideoAction;
    private System.Action PayAction;

    public static GameObject itemToUnlock;

    bool IsShowBanner = true;

    public static SDKManager Instance
    {
        get
        {
            // Double-checked locking: the lock is taken only while instance is still null, and a
            // scene object named sdkManager is reused before a new one is created.
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        GameObject manager = GameObject.Find("sdkManager");
                        if (manager == null)
                        {
                            manager = new GameObject("sdkManager");
                            instance = manager.AddComponent<SDKManager>();
                            // The new object survives scene loads, so Instance keeps pointing at a
                            // live object across scenes.
                            DontDestroyOnLoad(manager);
                        }
                        else
                        {
                            instance = manager.GetComponent<SDKManager>();
                        }
                    }
                }
            }
            return instance;
        }
    }

	/// <summary>
    /// 初始化投放组件
    /// </summary>
	[RuntimeInitializeOnLoadMethod]
	private static void InitSDk ()
	{
		Debug.Log ("初始化SDK成功");
		// Reading Instance here creates or finds the sdkManager object at startup.
		SDKManager sdkManager = Instance;
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			ao = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		}
	}

    public void LateUpdate()
    {
        // On Android the back key arrives as Escape and is forwarded to exitGame on the activity.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            try
            {
                ao.Call("exitGame");
            }
            catch (System.Exception)
            {
            }
        }

        // While the banner is switched off, the hide request is sent again every frame.
        if (!IsShowBanner)
        {
            Banner(false);
        }

    }

    /// <summary>
    /// Android{视频回调方法}
    /// </summary>
    public void VideoCallBack(string msg)
    {
        // The msg argument is ignored; only the stored action runs, and only if one was set.
        if (VideoAction != null)
        {
            VideoAction.Invoke();
        }
    }

    /// <summary>
    /// Android{支付回调方法}
    /// </summary>
    public void PayCallBack(string msg)
    {
        if (PayAction != null) {
            PayAction.Invoke();
        }
    }

    /// <summary>
    /// Android{推出游戏回调方法}
    /// </summary>
    public void QuitCallBack (string msg)
    {
        Application.Quit ();
    }

    /// <summary>
    /// 广告调用{展示Banner}
    /// </summary> 
    public void Banner(bool active) {
        // The flag is stored before the Java call, so even if the call fails, LateUpdate keeps
        // re-sending the hide.
        IsShowBanner = active;
        try
        {
            ao.Call("showBannerAd", active);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// 广告调用{展示插屏}
    /// </summary>	
    public void Inter()
    {
        try
        {
            ao.Call("showInterAd");
        }
        catch (System.Exception) {}
    }

    /// <summary>
    /// 广告调用{展示原生}
    /// </summary>	
    public void Native(int index = 1)
    {
        try
        {
            ao.Call("showNativeAd", index);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// 广告调用{展示视频}
    /// </summary>
    /// <param name="action">视频播放成功回调</param>
    public void Video(System.Action action)
    {
        // Only the latest action is kept, and any earlier pending one is dropped.
        VideoAction = null;
        VideoAction = action;
        try
        {
            ao.Call("showVideoAd");
        }
        catch (System.Exception)
        {
            // If the call throws, the callback runs at once, so the caller's action still
            // executes.
            VideoCallBack(string.Empty);
        }
    }

    /// <summary>
    /// 广告调用{支付方法}
    /// </summary>
    /// <param name="action">支付成功回调</param>
    public void Pay(System.Action action)
    {
        PayAction = null;
        PayAction = action;

        try
        {
            // Unlike Video, a failed pay call does not run the action.
            ao.Call("doPay");
        }
        catch (System.Exception)
        {
        }
    }
}

/// <summary>
///  Index
/// </summary>

///  1 - Misterssgun类似项目
public class SDKIndex
{
    public const int MisterGunIndex = 1;

    /// <summary>
    ///  2 - SplashyBouncing  Only弹跳类似项目
    /// </summary>
    public const int SplashyBouncingIndex = 2;

    /// <summary>
    ///  3 - 贪吃蛇类似项目
    /// </summary>
    public const int SnakeIndex = 3;

    /// <summary>
    ///  4 - 方块填充类似项目
    /// </summary>
    public const int BlockPuzzleIndex = 4;

    /// <summary>
    ///  5 - 射飞刀类似项目
    /// </summary>
    public const int KnifeHitIndex = 5;

    /// <summary>
    /// 6 - 2048类似项目
    /// </summary>
    public const int NumberIndex = 6;

}
