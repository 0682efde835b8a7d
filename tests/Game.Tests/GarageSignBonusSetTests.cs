/*
 * Checks the daily sign-in, the lucky wheel and the settings panel. Sign-in state lives in
 * PlayerPrefs: SIGNNUM counts the days signed, and Year_STR, Month_STR and Day_STR hold the last
 * date. Tests that need saved state call Cars or Fresh again with the same data folder, so the
 * restarted game reads back what was written. The wheel test finds which prize the pointer faces
 * and checks the balances against a table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Garage;
using static Play;

// The daily sign-in, the lucky wheel and the settings.
public class GarageSignBonusSetTests
{
    [Fact]
    public void TheFirstSignInGivesNitroOnceADayAndRefreshesTheCounters()
    {
        Cars();
        Click("btnShowSign");
        Click("btnSign");
        Assert.Equal("+ 5 氮气", Toast);
        // The fresh save's 3 nitro plus 5 gives 8.
        Assert.Equal(8, Nos);
        Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("SIGNNUM"));
        Assert.False(Shown("btnSign"));
        Click("btnShowSign");
        // Reopening the panel on the same day keeps the button hidden and shows the Geted mark.
        Wait(1);
        Assert.False(Shown("btnSign"));
        Assert.True(Find<Image>("Geted").gameObject.activeSelf);
        Assert.Equal("8", Text("txtPlayerNos"));
        Click("btnClose");
        Assert.Equal("8", Text("txtPlayerNos"));
        NoErrors();
    }

    [Fact]
    public void TheSeventhDayUnlocksTheVortexAndEndsTheSignIn()
    {
        string data = Fresh();
        // A last sign-in two days back makes today a new day, so the seventh sign is allowed.
        DateTime last = DateTime.Now.AddDays(-2);
        UnityEngine.PlayerPrefs.SetInt("SIGNNUM", 6);
        UnityEngine.PlayerPrefs.SetInt("Year_STR", last.Year);
        UnityEngine.PlayerPrefs.SetInt("Month_STR", last.Month);
        UnityEngine.PlayerPrefs.SetInt("Day_STR", last.Day);
        // Restarting on the same folder makes the game read the prefs written after the first
        // Fresh.
        Cars(data);
        Click("btnShowSign");
        Click("btnSign");
        Assert.Equal("涡流 已解锁!", Toast);
        Assert.False(CarManager.Instance.cars[6].Locked);
        // A second restart shows the sign-in entry gone once all seven days are used.
        Cars(data);
        Assert.False(Shown("btnShowSign"));
        NoErrors();
    }

    [Fact]
    public void ASpinCostsTenDiamondsAndPaysThePrizeThePointerFaces()
    {
        Cars();
        Click("btnBonus");
        Wait(0.5f);
        Click("btnStart");
        // The spin takes 10 of the 50 diamonds at once, and the start button stays off while the
        // wheel turns.
        Assert.Equal("40", Text("txtPlayerTickets"));
        Assert.False(Find<Button>("btnStart").interactable);
        // Balances are taken after the fee was paid, so the differences below hold only the prize.
        int coins = Coins, diamonds = Diamonds, nos = Nos;
        Wait(12);
        // The prize image highest on screen is the one at the pointer; its inner sprite must be
        // the one the gift window shows.
        Image top = Bonus.Instance.imgBonus.OrderBy(i => i.transform.position.y).Last();
        Assert.Same(top.transform.Find("Image").GetComponent<Image>().sprite, Find<Image>("gift").sprite);
        // Maps each label the gift window can show to the coins, diamonds and nitro it should add.
        var prizes = new Dictionary<string, (int, int, int)>
        {
            ["X1500"] = (1500, 0, 0), ["X3000"] = (3000, 0, 0), ["X6000"] = (6000, 0, 0), ["X20"] = (0, 20, 0),
            ["X50"] = (0, 50, 0), ["X3"] = (0, 0, 3), ["X8"] = (0, 0, 8), ["X5"] = (0, 5, 0),
        };
        Assert.Equal(prizes[Text("giftnum")], (Coins - coins, Diamonds - diamonds, Nos - nos));
        Assert.True(Find<Button>("btnStart").interactable);
        NoErrors();
    }

    [Fact]
    public void ASpinIsRefusedUnderTenDiamonds()
    {
        Cars();
        // 50 − 45 leaves 5 diamonds, under the 10 a spin costs.
        PlayerManager.Instance.GetTickets(45);
        Click("btnBonus");
        Wait(0.5f);
        Click("btnStart");
        Assert.Equal("钻石不足", Toast);
        Assert.Equal(5, Diamonds);
        Assert.False(Bonus.Instance.isStart);
        NoErrors();
    }

    [Fact]
    public void SettingsApplyAtOnceAndTheVolumesAreSavedOnClose()
    {
        string data = Cars();
        Click("btnSet");
        Click("btnGray");
        Click("btnNextCamera");
        Assert.Equal("前置", Text("txtCamera"));
        // The sliders change the audio sources at once, while SetManager keeps its old music
        // volume of 1 until the panel closes.
        GameHost.Command("slide musicSlider 0.3");
        GameHost.Command("slide soundSlider 0.4");
        Assert.Equal(0.3f, SoundManager.Instance.musicAudioCSource.volume);
        Assert.Equal(0.4f, SoundManager.Instance.btnAudioSource.volume);
        Assert.Equal(1f, SetManager.Instance.MusicVolume);
        Click("btnClose");
        Assert.False(Shown("txtCamera"));
        // After a restart the saved values read back: control 0 from btnGray, camera 1 from one
        // btnNextCamera tap, and the two slider volumes.
        Fresh(data);
        Assert.Equal((0, 1, 0.3f, 0.4f), (SetManager.Instance.ControlType, SetManager.Instance.CameraType, SetManager.Instance.MusicVolume, SetManager.Instance.SoundVolume));
        NoErrors();
    }
}
