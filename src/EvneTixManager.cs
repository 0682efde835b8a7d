/*
 * Gives static entry points for ads and quitting; each one looks up the current Unity Android
 * activity and calls a named Java method on it. Every interstitial variant calls the same
 * showInterstitialAd, so the name only marks where in the game it is triggered. Rewarded video is
 * a two-step flow: ShowInterstitialAd_ShopBox stores a callback and requests the video, then
 * RewardVideoCallback runs that callback once and clears it. The component also survives scene
 * loads and quits when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using EvneTix.ChannelSDK.Common;

public class EvneTixManager : MonoBehaviour {
    public static bool WindowSwitch;
    /// <summary>
    /// Holds the one pending reward callback; a second reward request before completion replaces
    /// the first.
    /// </summary>
    public static UnityAction<bool> SuccessCallBack;

    public static int adstype;
    public static void OnExit()
    {
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        curactivity.Call("quit");
    }
    

    #region 广告
    static void InitAdsChannel()
    {
    }

    //播放插屏视屏
    public static void ShowInterstitialAd_Shop()
    {
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        curactivity.Call("showInterstitialAd");
    }


    //播放插屏视屏
    public static void InterstitialAd_Over()
    {
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        curactivity.Call("showInterstitialAd");

    }


    //播放插屏视屏
    public static void InterstitialAd_Up()
    {
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        curactivity.Call("showInterstitialAd");
    }

  
    //播放插屏视屏
    public static void InterstitialAd_Buy()
    {
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        curactivity.Call("showInterstitialAd");
    }

    //播放插屏视屏
    public static void ShowInterstitialAd_FreeMoney()
    {
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        curactivity.Call("showInterstitialAd");
    }


        //播放插屏视屏
    public static void ShowInterstitialAd_Pause()
    {
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        curactivity.Call("showInterstitialAd");
    }

         //播放插屏视屏
    public static void ShowInterstitialAd_Option()
    {
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        curactivity.Call("showInterstitialAd");
    }

             //播放插屏视屏
    public static void ShowInterstitialAd_Penqi()
    {
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        curactivity.Call("showInterstitialAd");
    }

     //播放插屏视屏
    public static void ShowInterstitialAd_UpState()
    {
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        curactivity.Call("showInterstitialAd");
    }

          //播放插屏视屏
    public static void ShowInterstitialAd_ShopClick()
    {
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        curactivity.Call("showInterstitialAd");
    }

    //播放有奖励视频
    public static void ShowInterstitialAd_ShopBox( UnityAction<bool> successcall)
    {
        SuccessCallBack = successcall;
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        curactivity.Call("showRewardVideoAd");
    }
    /// <summary>
    /// Public and parameterless, so it can be reached by name on this component; it always reports
    /// success.
    /// </summary>
    public void RewardVideoCallback()
    {
        RewardCallBack(true);
    }
    /// <summary>
    /// With false the callback is skipped but still cleared, so a failed reward never fires later.
    /// </summary>
    private static void RewardCallBack(bool _result)
    {
        if (_result && SuccessCallBack != null)
        {
            SuccessCallBack(_result);
        }
        // Clearing runs on every path, which makes each stored callback fire at most once.
        SuccessCallBack = null;
    }
    #endregion
    // Start is called before the first frame update

    void Start()
    {
        Debug.Log("yyy YAdsController  " + gameObject.name);
        // Find matches any active object named EvneTixManager, not necessarily this one; when none
        // exists, this object is destroyed on the next scene load.
        if (GameObject.Find("EvneTixManager"))
        {
            DontDestroyOnLoad(transform.gameObject);
        }
        // Start runs SDKInit, so WindowSwitch is reset to false each time this component starts.
        SDKInit();
     }

    public static void SDKInit()
    {
        // Only this flag is reset; any pending SuccessCallBack is kept.
        WindowSwitch = false;
    }


    #region BannerAds
    /// <summary>
    /// 显示Banner广告
    /// </summary>

    public static void ShowBannerAds()
    {
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        // The banner is shown and hidden only through these calls; CloseBannerAds calls
        // closeBannerAd on the same activity.
        curactivity.Call("showBannerAd");

    }

    //关闭Banner广告
    public static void CloseBannerAds()
    {
        var curjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var curactivity = curjc.GetStatic<AndroidJavaObject>("currentActivity");
        curactivity.Call("closeBannerAd");
    }
    #endregion

    // Update is called once per frame
    void Update ()
    {
        // Polling each frame is needed because GetKeyDown is true only during the frame the key
        // goes down.
        OnExitGame();	
	}
    private void OnExitGame()
    {
        // On Android, Unity reports the back button as Escape, so pressing back quits through the
        // activity's quit method.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnExit();
        }
    }
}
