/*
 * Each test opens the car screen with Cars, which returns a save string that Fresh(data) can
 * restart from. It taps buttons by object name and reads labels, the Toast and Dialog texts and
 * the balances. Tests that restart check what a purchase or upgrade saved. Balances start at 5000
 * coins and 50 tickets, which the diamond prices draw on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Garage;
using static Play;

// The car screen.
public class GarageCarTests
{
    /// <summary>
    /// Pointer events for turning the car go to the drag camera's object.
    /// </summary>
    static GameObject DragSurface { get { return CarsView.Instance.dragCamera.gameObject; } }

    [Fact]
    public void BrowsingShowsEachCarWithItsPriceAndLock()
    {
        Cars();
        Assert.False(Shown("btnRate"));
        Assert.False(Shown("btnShare"));
        Click("btnNextCar");
        Assert.Equal("黄昏男爵", Text("txtCarName"));
        Assert.Equal("8000", Text("txtCarCoin"));
        Assert.Equal("255", Text("txtMaxSpeed"));
        Assert.True(Shown("btnBuyCar"));
        Assert.False(Shown("btnNext"));
        Pointer.Drag(DragSurface, new Vector2(100, 0));
        Assert.True(Shown("btnColor"));
        Click("btnPreCar");
        Click("btnPreCar");
        Assert.Equal("涡流", Text("txtCarName"));
        // Two steps back from the second car go past the first one, and only the car now shown has
        // a model in the scene.
        Assert.Equal("Vortex(Clone)", Assert.Single(Object.FindObjectsOfType<PlayShare>()).name);
        NoErrors();
    }

    [Fact]
    public void BuyingACarChargesItsPriceAndUnlocksItForGood()
    {
        string data = Cars();
        PlayerManager.Instance.AddCoins(5000);
        Click("btnNextCar");
        Click("btnBuyCar");
        // 5000 + 5000 added − 8000 for the second car leaves 2000.
        Assert.Equal("2000", Text("txtPlayerCoins"));
        Assert.Equal("黄昏男爵 已解锁!", Toast);
        int lit = 0;
        // Counts the frames in which the unlock light is on: it must flash for 4 to 8 of 20 steps
        // and end off.
        for (int i = 0; i < 20; i++, Engine.Step()) lit += Shown("Light") ? 1 : 0;
        Assert.InRange(lit, 4, 8);
        Assert.False(Shown("Light"));
        Assert.False(Shown("btnBuyCar"));
        Assert.True(Shown("btnNext"));
        // Restarts from the save; the bought car must stay unlocked.
        Fresh(data);
        Assert.False(CarManager.Instance.cars[1].Locked);
        NoErrors();
    }

    [Fact]
    public void ACarBeyondTheBalanceOffersTheShop()
    {
        Cars();
        // Four steps forward reach the fifth car, whose diamond price exceeds the 50 held.
        for (int i = 0; i < 4; i++) Click("btnNextCar");
        Click("btnBuyCar");
        Assert.Equal("钻石不足, 你想购买?", Dialog);
        Assert.Equal(50, Diamonds);
        Assert.True(CarManager.Instance.cars[4].Locked);
        Click("btnBuy");
        Assert.True(Shown("imgShopCoins"));
        Assert.False(Shown("txtCarName"));
        NoErrorsButShopLogs();
    }

    [Fact]
    public void EachStatUpgradesToTheTopLevel()
    {
        string data = Cars();
        // With 6000 coins, the eight upgrades (two levels on each of four stats) spend them all.
        PlayerManager.Instance.AddCoins(1000);
        Click("btnUp");
        foreach (string button in new[] { "btnUpSpeed", "btnUpBrake", "btnUpFuel", "btnUpAcc" })
        {
            Click(button);
            Assert.Equal("升级成功 0级到1级", Toast);
            Click(button);
            Assert.Equal("升级成功 1级到2级", Toast);
            Click(button);
            // Level 2 is the top: a third tap only toasts and spends nothing.
            Assert.Equal("最高等级", Toast);
        }
        Assert.Equal("0", Text("txtPlayerCoins"));
        Assert.Equal("285", Text("txtCurrentSpeed"));
        Assert.Equal("最大", Text("txtNextSpeed"));
        Assert.Equal("最大", Text("txtAccUpCoins"));
        Fresh(data);
        Car car = CarManager.Instance.cars[0];
        Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { car.SpeedLevel, car.BrakeLevel, car.FuelLevel, car.AccLevel });
        NoErrors();
    }

    [Fact]
    public void UpgradesAreRefusedForALockedCarOrShortCoinsAndDiamondOnesCountLikeCoinOnes()
    {
        Cars();
        Click("btnNextCar");
        Click("btnUp");
        Assert.Equal("锁定", Toast);
        Assert.False(Shown("btnUpSpeed"));
        Click("btnPreCar");
        // Takes 4800 of the 5000, leaving too few coins for the first brake upgrade.
        PlayerManager.Instance.GetCoins(4800);
        Click("btnUp");
        Click("btnUpBrake");
        Assert.Equal("金币不足, 你想购买?", Dialog);
        Assert.Equal(0, CarManager.Instance.cars[0].BrakeLevel);

        // Falcon's second upgrade costs diamonds; its toast counts the levels as the coin ones do.
        Cars();
        PlayerManager.Instance.AddTickets(300);
        // 50 + 300 tickets; buying the car and the four upgrades, two of them diamond ones, leaves
        // 10.
        for (int i = 0; i < 4; i++) Click("btnNextCar");
        Click("btnBuyCar");
        Click("btnUp");
        foreach (string button in new[] { "btnUpSpeed", "btnUpBrake" })
        {
            Click(button);
            Click(button);
            Assert.Equal("升级成功 1级到2级", Toast);
        }
        Assert.Equal("10", Text("txtPlayerTickets"));
        NoErrorsButShopLogs();
    }

    [Fact]
    public void PaintIsPreviewedBoughtPickedAndResetAndSaved()
    {
        Cars();
        Material body = GameContext.gameContext.prefabs[0].bodyMaterial;
        Click("btnColor");
        Click("btnColor0");
        // Choosing a colour previews it on the body material before any purchase.
        Assert.True(body.GetColor("_DiffuseColor") == Color.red);
        Assert.True(Shown("btnApplyColor"));
        Click("btnApplyColor");
        Assert.Equal("成功", Toast);
        // The first paint costs 1000 of the 5000 coins; the second leaves 3000.
        Assert.Equal("4000", Text("txtPlayerCoins"));
        Assert.True(Shown("btnNextCar"));
        Click("btnColor");
        Click("btnColor2");
        Click("btnApplyColor");
        Click("btnColor");
        Click("btnColor0");
        // A colour already bought is applied and saved at once, with no Apply button.
        Assert.False(Shown("btnApplyColor"));
        Assert.True(PreviewLabs.PlayerPrefs.GetColor("STR_COLOR0", Color.clear) == Color.red);
        Assert.True(body.GetColor("_DiffuseColor") == Color.red);
        Click("btnColorInit");
        Assert.True(body.GetColor("_DiffuseColor") == Color.white);
        // The reset goes back to white, saves white and costs nothing, so coins stay at 3000.
        Assert.True(PreviewLabs.PlayerPrefs.GetColor("STR_COLOR0", Color.clear) == Color.white);
        Assert.Equal(3000, Coins);
        NoErrors();
    }

    [Fact]
    public void PaintIsRefusedForALockedCarAndWithoutTheCoins()
    {
        Cars();
        Click("btnNextCar");
        Click("btnColor");
        Assert.Equal("锁定", Toast);
        Assert.False(Shown("btnColor0"));
        Click("btnPreCar");
        PlayerManager.Instance.GetCoins(4500);
        Click("btnColor");
        Click("btnColor1");
        Click("btnApplyColor");
        Assert.Equal("金币不足", Toast);
        Assert.True(Shown("imgShopCoins"));
        // The refused colour stays locked.
        Assert.True(CarManager.Instance.cars[0].colorLockeds[1]);
        NoErrorsButShopLogs();
    }

    [Fact]
    public void BackClosesOneLayerAtATimeThenShowsTheMenu()
    {
        Cars();
        Click("btnBonus");
        // Half a second lets the wheel screen finish opening before Back is tapped.
        Wait(0.5f);
        Click("btnBack");
        Assert.False(Shown("btnStart"));
        Assert.True(Shown("CarPos"));
        Click("btnColor");
        Click("btnColor0");
        Click("btnBack");
        Assert.False(Shown("btnColor0"));
        // Backing out of the paint screen drops the unbought preview.
        Assert.True(GameContext.gameContext.prefabs[0].bodyMaterial.GetColor("_DiffuseColor") == Color.white);
        Click("btnUp");
        Wait(1);
        Click("btnBack");
        Wait(0.5f);
        Assert.False(Shown("btnUpSpeed"));
        Transform pivot = CarsView.Instance.ccr.transform;
        float turned = pivot.eulerAngles.y;
        Pointer.Down(DragSurface, Vector2.zero);
        Pointer.Drag(DragSurface, new Vector2(100, 0));
        // A 100-pixel drag turns the car pivot 20 degrees, 0.2 degrees per pixel.
        Assert.Equal(20, Mathf.DeltaAngle(turned, pivot.eulerAngles.y), 3);
        Assert.False(Shown("btnColor"));
        Click("btnBack");
        Assert.True(Shown("btnColor"));
        // After the turned view is closed, one more Back leaves the car screen for the title menu.
        Click("btnBack");
        Assert.True(Shown("btnPlay"));
        Assert.False(Shown("txtCarName"));
        NoErrors();
    }

    [Fact]
    public void TheShortcutsOpenTheSignInSettingsWheelAndShop()
    {
        Cars();
        Click("btnShowSign");
        Assert.True(Shown("btnSign"));
        Click("btnClose");
        Click("btnSet");
        Assert.True(Shown("txtCamera"));
        Click("btnClose");
        Click("btnBonus");
        Wait(0.5f);
        Assert.True(Shown("btnStart"));
        Assert.False(Shown("CarPos"));
        Click("btnBack");
        Click("btnGetDiamond");
        Assert.True(Shown("imgShopCoins"));
        NoErrorsButShopLogs();
    }

    [Fact]
    public void TheCoinBoxPlaysARewardedVideoThenGivesCoins()
    {
        Cars();
        Click("CoinBoxButton");
        Assert.Contains("activity showRewardVideoAd", Engine.Events);
        Assert.Equal(5000, Coins);
        // The coins change only after the video has run its full length.
        Wait(Android.VideoSeconds + 0.5f);
        Assert.InRange(Coins, 7000, 15000);
        Wait(2.5f);
        // The label matches the new balance only after a further 2.5 s.
        Assert.Equal(Coins.ToString(), Text("txtPlayerCoins"));
        NoErrors();
    }
}
