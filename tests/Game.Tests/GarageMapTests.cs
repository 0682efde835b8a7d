/*
 * Checks the map screen reached from the car screen. A chapter button fills the level cards with
 * names, stars, best times and locks, and a card starts loading its race. A chapter exam charges
 * coins or diamonds and loads the exam race, or offers the shop when the coins run short, and the
 * map's shortcut buttons are covered too. Each test begins with Map() on a fresh save and ends by
 * asserting that no errors were logged, or only the shop's own debug lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Garage;
using static Play;

// The map and level select.
public class GarageMapTests
{
    /// <summary>
    /// Goes from a fresh start through the car screen to the map; the half-second wait runs the
    /// engine before any chapter button is tapped.
    /// </summary>
    static void Map()
    {
        Cars();
        Click("btnNext");
        Wait(0.5f);
    }

    /// <summary>
    /// Reads the MapSelelct of the i-th card MapView built, so it only works after a chapter button
    /// has filled mapList.
    /// </summary>
    static MapSelelct Card(int i) { return MapView.Instance.mapList[i].GetComponent<MapSelelct>(); }

    [Fact]
    public void AChapterListsItsLevelsWithStarsBestTimesAndLocks()
    {
        Map();
        // Stars and best time are written into the first map before the chapter opens, so the
        // cards are built with them.
        MapManager.Instance.mapList[0].StarNum = 2;
        MapManager.Instance.mapList[0].BestTime = 83.456f;
        Click("btnEpisode0");
        Wait(1);
        Assert.Equal(3, MapView.Instance.mapList.Count);
        Assert.Equal("南欧", Card(0).levelName.text);
        Assert.Equal("排名赛", Card(0).sceneName.text);
        // Two stars out of three gives two bright sprites and then one dark one.
        Assert.Equal(new[] { "brightStar", "brightStar", "darkStar" }, Card(0).stars.Select(s => s.sprite.texture.name));
        // 83.456 s is 1 min 23.456 s, shown as "01:23.45": the hundredths are cut off, not rounded
        // up to .46.
        Assert.Equal("01:23.45", Card(0).txtBestTime.text);
        Assert.True(Card(0).btnClick.interactable);
        Assert.Equal("北美", Card(1).levelName.text);
        Assert.False(Card(1).btnClick.interactable);
        Assert.True(Card(1).Locked.activeSelf);
        Assert.Equal("1-新赛车手的出现", Text("txtEpisodeName"));
        NoErrors();
    }

    [Fact]
    public void ALevelCardLoadsItsRaceBehindTheLoadingOverlay()
    {
        Map();
        // With GuideEd set, the first card loads its level itself instead of the tutorial that
        // GuideTests expect on a first start.
        PlayerManager.Instance.GuideEd = true;
        Click("btnEpisode0");
        Wait(1);
        Click("btnClick");
        Assert.True(Shown("Load"));
        Assert.Equal("南欧", Text("txtName"));
        Assert.Equal("1000", Text("txtPrice"));
        NoErrors();
    }

    [Fact]
    public void AChapterExamChargesItsFeeAndLoadsTheExamRace()
    {
        Map();
        Click("btnEpisode1");
        Wait(0.5f);
        Assert.Equal("解锁章节2\n获得9000金币", Text("txtExemDes"));
        Assert.Equal("3000", Text("txtPrize"));
        Click("btnExam");
        // The fresh save's 5000 coins less the 3000 fee shown in txtPrize leaves 2000.
        Assert.Equal(2000, Coins);
        Assert.True(Shown("Load"));
        Assert.Same(MapManager.Instance.Episodes[1].ExamMap, MapManager.Instance.currentMap);
        NoErrors();
        Wait(5);
        Assert.Equal("1", Engine.ActiveScene);
    }

    [Fact]
    public void AnExamPricedInDiamondsChargesDiamonds()
    {
        Map();
        Click("btnEpisode2");
        Wait(0.5f);
        Click("btnExam");
        // Starting from 50 diamonds (the shop tests show 50 + 100 = 150), 20 left means a
        // 30-diamond fee, and the coins stay at 5000.
        Assert.Equal(20, Diamonds);
        Assert.Equal(5000, Coins);
        Assert.Same(MapManager.Instance.Episodes[2].ExamMap, MapManager.Instance.currentMap);
        NoErrors();
    }

    [Fact]
    public void AnExamBeyondTheCoinsOffersTheShopAndCloses()
    {
        Map();
        // GetCoins takes coins away: 5000 − 2500 leaves 2500, under the 3000 fee, so no charge and
        // no loading screen follow.
        PlayerManager.Instance.GetCoins(2500);
        Click("btnEpisode1");
        Wait(0.5f);
        Click("btnExam");
        Assert.Equal("金币不足, 你想购买?", Dialog);
        Assert.Equal(2500, Coins);
        Assert.False(Shown("Load"));
        // Dismissing the dialog and closing the chapter panel hides the exam button; the second
        // attempt then takes the dialog's buy path into the coins page.
        Click("btnCanel");
        Click("btnClose");
        Wait(0.5f);
        Assert.False(Shown("btnExam"));
        Click("btnEpisode1");
        Wait(0.5f);
        Click("btnExam");
        Click("btnBuy");
        Assert.True(Shown("imgShopCoins"));
        NoErrorsButShopLogs();
    }

    [Fact]
    public void BackReturnsToTheCarsAndTheShortcutsOpenShopAndSettings()
    {
        Map();
        Click("btnSet");
        Assert.True(Shown("txtCamera"));
        Click("btnClose");
        // Back from the map lands on the car screen, and the later btnNext taps reopen the map
        // before each shop shortcut is tried.
        Click("btnBack");
        Assert.Equal("弗雷克", Text("txtCarName"));
        Assert.False(Shown("btnEpisode0"));
        Click("btnNext");
        Click("btnGetNos");
        Assert.True(Shown("imgShopNos"));
        Assert.False(Shown("btnEpisode0"));
        // Back from the shop also lands on the car screen, which is why btnNext is tapped again
        // here.
        Click("btnBack");
        Click("btnNext");
        Click("btnGetDiamond");
        Assert.True(Shown("imgShopCoins"));
        NoErrorsButShopLogs();
    }
}
