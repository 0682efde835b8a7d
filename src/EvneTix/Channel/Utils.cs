/*
 * Holds fully qualified Java class names for the Unity player activity and for the channel and ads
 * clients and listeners, plus a logging helper.
 */
using UnityEngine;

namespace EvneTix.Channel
{
    public class Utils
    {
        public const string UnityActivityClassName = "com.unity3d.player.UnityPlayer";

        public const string ChannelClassName = "com.ycoolgame.channelSDK.Android.ChannelControl";
        public const string ChannelListenerName = "com.ycoolgame.channelSDK.Common.IChannelControlListener";

        public const string ChannelAdsListenerName = "com.ycoolgame.channelAds.IChannelAdsListener";
        public const string ChannelAdsClassName = "com.ycoolgame.channelAds.ChannelAdsClient";

        /// <summary>
        /// 检查初始化状态
        /// </summary>
        public static void CheckInitialization()
        {
        }
        public static void Log(string _str)
        {
            // The fixed prefix lets these messages be picked out of the Unity log.
            Debug.Log("Unity_YKSDKs—Channer:" + _str);
        }
    }
}
