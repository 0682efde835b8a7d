/*
 * Forwards ad commands (create, load, show, hide, destroy, state queries) from C# to same-named
 * Java methods on the current Android activity, reached through Unity's Java bridge. The activity
 * is captured once in the constructor, so every call goes to that one object. The lower-case on*
 * methods are plain public entry points that raise the matching C# events. Whatever calls them
 * (for example a native listener) drives the event flow, and subscribers attach to the capitalized
 * events. The generic Call overloads let callers invoke any other Java method by name, with or
 * without arguments and return values.
 */
using System;
using UnityEngine;

namespace EvneTix.ChannelAds.Common
{
    public class ChannelAdsClient
    {
        /// <summary>
        /// Every ad command is a Java method call by name on this object, so the activity must
        /// define each method with a matching signature.
        /// </summary>
        private AndroidJavaObject AdsView;

        public ChannelAdsClient()
        {
            // Reads the static currentActivity field of the Unity player class once, at
            // construction; it is not refreshed later.
            AdsView = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }

        /// <summary>
        /// 创建Channel对象
        /// </summary>
        public void CreateChannelAds(object adUnitId)
        {
            // Routes through the array overload, so the single id becomes a one-argument Java
            // call.
            CreateChannelAds(new object[] { adUnitId });
        }
        /// <summary>
        /// The array is passed as the params list, so each element becomes a separate argument of
        /// the Java CreateChannelAds call.
        /// </summary>
        public void CreateChannelAds(object[] adUnitId)
        {
            AdsView.Call("CreateChannelAds", adUnitId);
        }

        /// <summary>
        /// 加载渠道广告
        /// </summary>
        public void LoadChannelAds()
        {
            AdsView.Call("LoadChannelAds");
        }

        /// <summary>
        /// 广告状态
        /// </summary>
        /// <returns></returns>
        public bool IsLoaded()
        {
            // Asks the Java side each time; no loaded state is cached in C#.
            return AdsView.Call<bool>("IsLoaded");
        }

        /// <summary>
        /// 显示广告
        /// </summary>
        public void ShowChannelAds()
        {
            AdsView.Call("ShowChannelAds");
        }

        /// <summary>
        /// 隐藏广告
        /// </summary>
        public void HideChannelAds()
        {
            AdsView.Call("HideChannelAds");
        }

        /// <summary>
        /// 销毁广告
        /// </summary>
        public void DestroyChannelAds()
        {
            AdsView.Call("DestroyChannelAds");
        }

        /// <summary>
        /// 获取渠道ClassName
        /// </summary>
        /// <returns></returns>
        public string MediationAdapterClassName()
        {
            // Returns the string produced by the Java method of the same name.
            return AdsView.Call<string>("MediationAdapterClassName");
        }

        #region C# 事件监听定义

        /// <summary>
        /// 广告代码请求成功
        /// </summary>
        public event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// 广告代码请求失败
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// 广告显示
        /// </summary>
        public event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// 广告预加载成功
        /// </summary>
        public event EventHandler<EventArgs> OnAdStarted;

        /// <summary>
        /// 广告显示错误
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdRewarded;

        /// <summary>
        /// 广告被点击
        /// </summary>
        public event EventHandler<EventArgs> OnAdClick;

        /// <summary>
        /// 广告关闭
        /// </summary>
        public event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// 广告有失败原因
        /// </summary>
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// 广告视频播放完毕
        /// </summary>
        public event EventHandler<EventArgs> OnVideoCloseAfterComplete;

        /// <summary>
        /// Raised by onFrequency with empty arguments.
        /// </summary>
        public event EventHandler<EventArgs> OnFrequency;

        /// <summary>
        /// Message carries the string passed to onNetError.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnNetError;

        /// <summary>
        /// 广告代码请求成功
        /// </summary>
        public void onAdLoaded()
        {
            // The null-conditional invoke makes each on* callback do nothing when no handler is
            // subscribed.
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 广告代码请求失败
        /// </summary>
        public void onAdFailedToLoad(string errorReason)
        {
            // The error reason string is copied unchanged into Message.
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs
            {
                Message = errorReason
            });
        }

        /// <summary>
        /// 广告显示
        /// </summary>
        public void onAdOpening()
        {
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 广告预加载成功
        /// </summary>
        public void onAdStarted()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 广告被点击
        /// </summary>
        public void onAdClick()
        {
            OnAdClick?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 广告关闭
        /// </summary>
        public void onAdClosed()
        {
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 广告显示错误
        /// </summary>
        public void onAdRewarded(string type)
        {
            // Reuses the failure argument type; here Message holds the type string passed in.
            OnAdRewarded?.Invoke(this, new AdFailedToLoadEventArgs
            {
                Message = type
            });
        }

        /// <summary>
        /// 广告有失败原因
        /// </summary>
        public void onAdLeftApplication()
        {
            // The method name differs from the event: onAdLeftApplication raises
            // OnAdLeavingApplication.
            OnAdLeavingApplication?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 广告视频播放完毕
        /// </summary>
        public void onVideoCloseAfterComplete()
        {
            OnVideoCloseAfterComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 广告显示频率
        /// </summary>
        public void onFrequency()
        {
            OnFrequency?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 网络问题
        /// </summary>
        public void onNetError(string type)
        {
            OnNetError?.Invoke(this, new AdFailedToLoadEventArgs
            {
                Message = type
            });
        }

        #endregion
        public T Call<T>(string _methodName)
        {
            // Passes an empty argument array, so the Java method receives no parameters.
            return Call<T>(_methodName, new object[] { });
        }

        #region C# 接口触发方法
        public T Call<T>(string _methodName, object[] _content)
        {
            // The bridge converts the Java return value to T, so T has to match the Java return
            // type.
            return AdsView.Call<T>(_methodName, _content);
        }
        /// <summary>
        /// 触发方法
        /// </summary>
        /// <param name="_methodName"></param>
        public void Call(string _methodName)
        {
            // Calls a void Java method by name with no arguments.
            Call(_methodName, new object[] { });
        }


        /// <summary>
        /// 触发方法
        /// </summary>
        /// <param name="_methodName"></param>
        /// <param name="_content"></param>
        public void Call(string _methodName, object[] _content)
        {
            AdsView.Call(_methodName, _content);
        }
        #endregion
    }
}
