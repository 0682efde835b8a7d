// Stand-in for Unity's Android bridge and the app's Java side (an ad, billing and quit service):
// AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic("currentActivity") gives an
// activity that records ad calls, plays a rewarded video and reports back by UnitySendMessage,
// answers purchases as unpaid and quits on "quit".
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
        public bool AdLoaded = true;
        double videoEnds = -1;
        string pendingMessage;

        internal static void Reset() { Activity = new Android(); }

        public override void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "quit":
                case "OnExit":
                    Application.Quit();
                    return;
                case "showBannerAd": BannerShown = true; break;
                case "closeBannerAd": BannerShown = false; break;
                case "showRewardVideoAd":
                    videoEnds = Engine.realtime + VideoSeconds;
                    pendingMessage = "RewardVideoCallback";
                    break;
                case "InitiatePurchase":
                    Engine.Log("activity InitiatePurchase: unpaid");
                    Send("onPurchaseFailed", "unpaid");
                    return;
            }
            Engine.Log("activity " + methodName + (args.Length > 0 ? " " + string.Join(",", args) : ""));
        }

        public override ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Engine.Log("activity " + methodName);
            object answer = null;
            if (methodName == "IsLoaded") answer = AdLoaded;
            else if (methodName == "GetWindowSwitchOn") answer = false;
            else if (methodName == "MediationAdapterClassName") answer = "StandInAdapter";
            return answer is ReturnType r ? r : default(ReturnType);
        }

        /// <summary>The object that receives the Java side's messages (UnitySendMessage), by name.</summary>
        public string Receiver = "EvneTixManager";
        void Send(string method, string arg) { Engine.SendMessage(Receiver, method, arg); }

        internal static void Tick()
        {
            Android a = Activity;
            if (a.videoEnds >= 0 && Engine.realtime >= a.videoEnds)
            {
                a.videoEnds = -1;
                Engine.Log("activity reward video watched");
                Engine.SendMessage("EvneTixManager", a.pendingMessage);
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
