/*
 * Checks the services that report through Android.Activity and Social, mostly by reading the
 * Engine.Events log and the players' balances. The services covered are the back key, banner and
 * interstitial ads, rewarded videos, the channel store and ad clients, the in-app store,
 * leaderboards and achievements. The video tests start from Paused, so they run during a live race
 * on map 0. Each test begins with Fresh, so the balances start from known values such as 5000
 * coins and 50 tickets.
 */
using System.Linq;
using EvneTix.ChannelAds.Common;
using EvneTix.ChannelSDK.Common;
using UnityEngine;
using Xunit;
using static Play;

// The services that end in the app's Java side (the stand-in activity) and in Social.
public class ServicesTests
{
    /// <summary>A race of map 0 under way, with the pause panel open.</summary>
    static void Paused()
    {
        Fresh();
        RaceDriver.Start(0);
        Click("btnPause");
    }

    [Fact]
    public void TheBackKeyQuitsThroughTheActivity()
    {
        Fresh();
        Assert.False(Engine.QuitRequested);
        // The key press is only handled by the next Engine.Step, and that step is what sets the
        // quit request.
        Input.Press(KeyCode.Escape);
        Engine.Step();
        Assert.True(Engine.QuitRequested);
        Assert.Contains("activity quit", Engine.Events);
    }

    [Fact]
    public void TheBannerAndTheInterstitialsShowOnTheScreen()
    {
        Fresh();
        Assert.Contains("service: activity showBannerAd", GameHost.Screen());
        Assert.True(Android.Activity.BannerShown);
        // The interstitial ad is requested by pressing Play, while the banner is already shown
        // after Fresh.
        Click("btnPlay");
        Assert.Contains("service: activity showInterstitialAd", GameHost.Screen());
    }

    [Fact]
    public void ARewardedVideoPaysOnceAndASecondRequestReplacesTheFirst()
    {
        Paused();
        Click("btnGetFreeNosP");
        Wait(1);
        // A second request one second after the first; the wait of VideoSeconds + 2 lets both
        // videos end, and two watched events are logged.
        Click("btnGetFreeNosP");
        Wait(Android.VideoSeconds + 2);
        Assert.Equal(2, Engine.Events.Count(e => e == "activity reward video watched"));
        Assert.Equal(6, PlayerManager.Instance.Nos);
        Assert.Equal("X6", PanelBase<GameInfoView>.Instance.txtNos.text);
        NoErrors();
    }

    [Fact]
    public void PauseFreeCoinsPlaysAVideoWhoseEndPays3000()
    {
        Paused();
        Click("btnGetFreeCoins");
        // No coins are paid when the video starts; only its end brings the balance from 5000 to
        // 8000.
        Assert.Equal(5000, PlayerManager.Instance.Coins);
        Wait(Android.VideoSeconds);
        Assert.Equal(8000, PlayerManager.Instance.Coins);
        Assert.Equal("获得 3000 金币.", Text("txtMessageTuSi"));
        NoErrors();
    }

    [Fact]
    public void ChannelClientsReachTheActivityByJavaNameAndHearItsReports()
    {
        Fresh();
        ChannelClient store = new ChannelClient();
        ChannelAdsClient ads = new ChannelAdsClient();
        // Registering both clients as listeners is what lets the activity's reports reach their
        // events.
        Android.Activity.Listeners.AddRange(new object[] { store, ads });
        string failed = null;
        bool loaded = false;
        store.OnPurchaseFailed += (s, e) => failed = e.Message;
        ads.OnAdLoaded += (s, e) => loaded = true;
        ProductInfo pack = new ProductInfo("110.diamonds", "110", "+ 110 Diamonds", "$ 0.99");
        store.ConstructItem(new[] { pack });
        Assert.Same(pack, store.GetProductInfo("110.diamonds"));
        Assert.Equal(new[] { pack }, store.GetProductInfos());
        // The purchase is reported as failed with the message "unpaid".
        store.InitiatePurchase(pack);
        Assert.Equal("unpaid", failed);
        Assert.False(store.GetWindowSwitchOn());
        Assert.False(ads.IsLoaded());
        // The ad only counts as loaded after it has been created and then loaded.
        ads.CreateChannelAds("unit");
        ads.LoadChannelAds();
        Assert.True(loaded);
        Assert.True(ads.IsLoaded());
        Assert.Equal("StandInAdapter", ads.MediationAdapterClassName());
        // The product is passed to the activity as its four fields joined by commas.
        Assert.Contains("activity ConstructProductInfo 110.diamonds,110,+ 110 Diamonds,$ 0.99", Engine.Events);
        Assert.Contains("activity CreateChannelAds unit", Engine.Events);
    }

    [Fact]
    public void TheStoreHasNoProductButProcessPurchaseGrantsItThroughItsGood()
    {
        Fresh();
        StoreClass store = new GameObject("StoreClass").AddComponent<StoreClass>();
        // One step lets the new component start up before it is used.
        Engine.Step();
        store.DoIapPurchase("110.diamonds");
        // The purchase of an unknown product only shows a message, so the tickets stay at 50,
        // while ProcessPurchase adds 110 to make 160.
        Assert.Equal("没有此商品", Text("txtMessageTuSi"));
        Assert.Equal(50, PlayerManager.Instance.Tickets);
        store.ProcessPurchase();
        Assert.Equal(160, PlayerManager.Instance.Tickets);
        NoErrors();
    }

    [Fact]
    public void LeaderboardAndAchievementRequestsReachSocial()
    {
        Fresh();
        // The Garage's rank and achievement buttons are hidden: their handlers are called here.
        PanelBase<MapView>.Instance.btnRank.onClick.Invoke();
        PanelBase<MapView>.Instance.btnLevel.onClick.Invoke();
        // The leaderboard gets a score of 1, and no achievement progress is sent.
        Assert.Equal(1, Social.Scores["YOUR_LEADERBOARD_ID"]);
        Assert.Empty(Social.Progress);
        Assert.Contains("social leaderboard shown", Engine.Events);
        Assert.Contains("social achievements shown", Engine.Events);
        NoErrors();
    }

    [Fact]
    public void AchievementsAreReportedOnlyPastTheirThresholds()
    {
        Fresh();
        // Each value here is one below its threshold, so nothing is reported; at exactly 6, 30,
        // 100000, 2000 and 2 all five are reported, listed in key order.
        GameManager.ShowAchievementsRequested(5, 29, 99999, 1999, 1);
        Assert.Empty(Social.Progress);
        GameManager.ShowAchievementsRequested(6, 30, 100000, 2000, 2);
        Assert.Equal(new double[] { 6, 30, 100000, 2000, 2 }, Social.Progress.OrderBy(p => p.Key).Select(p => p.Value));
    }
}
