/*
 * Checks the shop opened from the car screen. It covers switching between the nitro and coin
 * pages, buying nitro with diamonds, redeeming saved ad views for coins and nitro, and the ad
 * button's diamond reward. Buy taps an item's own button, looked up by GoodName, and steps one
 * frame so the purchase takes effect. Video waits use Android.VideoSeconds plus half a second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Garage;
using static Play;

// The shop.
public class GarageShopTests
{
    /// <summary>Taps a shop item's own button.</summary>
    static void Buy(string good)
    {
        // First throws if no item has that GoodName; the assertion catches a button that refused
        // the tap.
        Assert.True(ShopView.Instance.gms.First(g => g.GoodName == good).btnClick.Click());
        Engine.Step();
    }

    [Fact]
    public void TheShopOpensOnAPageSwitchesPagesAndGoesBackToTheCars()
    {
        Cars();
        Click("btnGetNos");
        Assert.True(Shown("imgShopNos"));
        Assert.False(Shown("imgShopCoins"));
        Assert.Equal("观看视频次数: 0", Text("txtPlayerTickets(Clone)"));
        Click("btnShowCoins");
        Assert.True(Shown("imgShopCoins"));
        Assert.False(Shown("imgShopNos"));
        Click("btnBack");
        Assert.Equal("弗雷克", Text("txtCarName"));
        Assert.False(Shown("imgShopCoins"));
        // The nitro page opened on its own replaces the page the shop was closed on.
        ShopView.Instance.ShowShopNosPanel();
        Assert.True(Shown("imgShopNos"));
        Assert.False(Shown("imgShopCoins"));
        NoErrorsButShopLogs();
    }

    [Fact]
    public void NitroIsBoughtWithDiamondsAndRefusedWhenShort()
    {
        Cars();
        Click("btnGetNos");
        Buy("15.nos");
        // 50 diamonds − 20 leaves 30, and 3 nitro + 15 makes 18.
        Assert.Equal((30, 18), (Diamonds, Nos));
        Assert.Equal("+ 15 氮气", Toast);
        // The counter label shows the new total only after the wait, not in the same frame as the
        // toast.
        Wait(2.5f);
        Assert.Equal("18", Text("txtPlayerNos"));
        // GetTickets takes diamonds away: 30 − 15 leaves 15, under the 20 price, so nothing
        // changes but the toast.
        PlayerManager.Instance.GetTickets(15);
        Buy("15.nos");
        Assert.Equal("钻石不足", Toast);
        Assert.Equal((15, 18), (Diamonds, Nos));
        NoErrorsButShopLogs();
    }

    [Fact]
    public void SavedAdViewsRedeemCoinsAndNitroAndAVideoAddsAView()
    {
        Cars();
        Click("btnGetCoins");
        Buy("15000.coins");
        // With no saved views the item opens a dialog whose buy button starts a video instead.
        Assert.Equal("次数不足,请观看视频获取次数累计奖励", Dialog);
        Assert.Equal("观看", Find<Button>("btnBuy").GetComponentInChildren<Text>().text);
        Click("btnBuy");
        Wait(Android.VideoSeconds + 0.5f);
        Assert.Equal(1, PlayerManager.Instance.AdsNumber);
        // One watched video plus 29 makes 30 views; 15000 coins cost 10 of them (5000 + 15000 =
        // 20000, 20 views left), and 30 nitro then cost the last 20 (3 + 30 = 33, 0 left).
        PlayerManager.Instance.AddAdsNumber(29);
        Buy("15000.coins");
        Assert.Equal((20000, 20), (Coins, PlayerManager.Instance.AdsNumber));
        Assert.Equal("+ 15000 金币", Toast);
        Click("btnShowNos");
        Buy("30.nos");
        Assert.Equal((33, 0), (Nos, PlayerManager.Instance.AdsNumber));
        Assert.Equal("观看视频次数: 0", Text("txtPlayerTickets(Clone)"));
        NoErrorsButShopLogs();
    }

    [Fact]
    public void TheAdButtonGivesAHundredDiamondsAfterTheVideo()
    {
        Cars();
        Click("btnGetCoins");
        Click("AdsButton");
        Wait(Android.VideoSeconds + 0.5f);
        // 50 + 100 = 150 diamonds, and the video also counts as one saved view.
        Assert.Equal((150, 1), (Diamonds, PlayerManager.Instance.AdsNumber));
        Wait(2.5f);
        Assert.Equal("150", Text("txtPlayerTickets"));
        NoErrorsButShopLogs();
    }
}
