// Stand-in for Unity's Android bridge and the app's Java side (an ad, billing and quit service):
// AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic("currentActivity") gives an
// activity that records every call, plays each rewarded video and reports back by UnitySendMessage,
// keeps the banner, ad-loaded and window-switch state and the items it was given, answers purchases
// as unpaid (onPurchaseFailed to its listeners) and quits on "quit".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public virtual void Call(string methodName, params object[] args) { }
        public virtual ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
        public virtual FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public override FieldType GetStatic<FieldType>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && Android.Activity is FieldType a) return a;
            return default(FieldType);
        }
    }

    /// <summary>Not a Unity API: the stand-in activity and what it has done.</summary>
    public class Android : AndroidJavaObject
    {
        public static Android Activity = new Android();
        public const float VideoSeconds = 3f;
        public bool BannerShown;
        /// <summary>Set by LoadChannelAds, cleared by DestroyChannelAds; IsLoaded answers it.</summary>
        public bool AdLoaded;
        /// <summary>The app's window switch: off, as the game's SDKInit assumes.</summary>
        public bool WindowSwitchOn;
        /// <summary>The items handed over by ConstructItem: GetProductInfo(s) answer from them.</summary>
        public readonly List<object> Products = new List<object>();
        /// <summary>
        /// The Java listeners the app has handed over (its C# side, called by method name with one
        /// string, as Unity calls an AndroidJavaProxy): they hear the store's and the ads' on* reports.
        /// Nothing in this game hands one over; a test may.
        /// </summary>
        public readonly List<object> Listeners = new List<object>();
        /// <summary>Each requested rewarded video plays to its end, then reports back.</summary>
        readonly List<double> videoEnds = new List<double>();

        internal static void Reset() { Activity = new Android(); }

        public override void Call(string methodName, params object[] args)
        {
            Engine.Log("activity " + methodName + (args.Length > 0 ? " " + string.Join(",", args) : ""));
            switch (methodName)
            {
                case "quit":
                case "OnExit": Application.Quit(); break;
                case "showBannerAd": BannerShown = true; break;
                case "closeBannerAd": BannerShown = false; break;
                case "showRewardVideoAd": videoEnds.Add(Engine.realtime + VideoSeconds); break;
                case "ConstructItem": Products.AddRange(args); break;
                case "LoadChannelAds": AdLoaded = true; Send("onAdLoaded", null); break;
                case "DestroyChannelAds": AdLoaded = false; break;
                case "InitiatePurchase": Send("onPurchaseFailed", "unpaid"); break;
            }
        }

        public override ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Engine.Log("activity " + methodName + (args.Length > 0 ? " " + string.Join(",", args) : ""));
            object answer = null;
            if (methodName == "IsLoaded") answer = AdLoaded;
            else if (methodName == "GetWindowSwitchOn") answer = WindowSwitchOn;
            else if (methodName == "MediationAdapterClassName") answer = "StandInAdapter";
            else if (methodName == "ConstructProductInfo") answer = new AndroidJavaObject();
            else if (methodName == "GetProductInfo") answer = Products.Find(p => Equals(p.GetType().GetMethod("getProductID")?.Invoke(p, null), args[0]));
            else if (methodName == "GetProductInfos" && typeof(ReturnType).IsArray)
            {
                Array all = Array.CreateInstance(typeof(ReturnType).GetElementType(), Products.Count);
                for (int i = 0; i < all.Length; i++) all.SetValue(Products[i], i);
                answer = all;
            }
            return answer is ReturnType r ? r : default(ReturnType);
        }

        /// <summary>Calls the method of that name on each listener that has it.</summary>
        void Send(string method, string arg)
        {
            Engine.Log("activity reports " + method + (arg != null ? " " + arg : ""));
            foreach (object listener in Listeners.ToArray())
            {
                System.Reflection.MethodInfo m = listener.GetType().GetMethod(method);
                if (m != null) m.Invoke(listener, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
        }

        internal static void Tick()
        {
            Android a = Activity;
            while (a.videoEnds.Count > 0 && Engine.realtime >= a.videoEnds[0])
            {
                a.videoEnds.RemoveAt(0);
                Engine.Log("activity reward video watched");
                Engine.SendMessage("EvneTixManager", "RewardVideoCallback");
            }
        }
    }

    /// <summary>Stand-in for the platform's leaderboards and achievements: it records what is reported.</summary>
    public static class Social
    {
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public static readonly Dictionary<string, double> Progress = new Dictionary<string, double>();
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Scores[board] = score;
            Engine.Log("social score " + board + " " + score);
            callback(true);
        }
        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            Progress[achievement] = progress;
            Engine.Log("social achievement " + achievement + " " + progress);
            callback(true);
        }
        public static void ShowLeaderboardUI() { Engine.Log("social leaderboard shown"); }
        public static void ShowAchievementsUI() { Engine.Log("social achievements shown"); }
    }
}
