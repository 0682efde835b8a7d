/*
 * Each test starts the game with Fresh and reads the managers, balances and texts it leaves. A
 * second Fresh, given the string the first one returned, starts again on what was kept.
 */
using UnityEngine;
using Xunit;
using static Play;

// The managers that GameContext builds from the config sheets, and what they save.
public class BootTests
{
    [Fact]
    public void BootBuildsManagersFromTheSheetsAndShowsTheTitleMenu()
    {
        Fresh();
        Assert.Equal(7, CarManager.Instance.cars.Count);
        Assert.False(CarManager.Instance.cars[0].Locked);
        Assert.True(CarManager.Instance.cars[1].Locked);
        Assert.Same(CarManager.Instance.cars[0], CarManager.Instance.currentCar);
        Assert.Equal(3, MapManager.Instance.Episodes.Length);
        Assert.False(MapManager.Instance.Episodes[0].EpisodeLocked);
        Assert.False(MapManager.Instance.mapList[0].Locked);
        Assert.True(MapManager.Instance.mapList[1].Locked);
        Assert.Same(MapManager.Instance.mapList[0], MapManager.Instance.currentMap);
        Assert.Equal(5000, PlayerManager.Instance.Coins);
        Assert.Equal(50, PlayerManager.Instance.Tickets);
        Assert.Equal(3, PlayerManager.Instance.Nos);
        Assert.Equal("点击继续", Text("txtTapToPlay"));
        Assert.Equal("BGM0", SoundManager.Instance.musicAudioCSource.clip.name);
        NoErrors();
    }

    [Fact]
    public void ASecondStartReadsBackWhatTheFirstSaved()
    {
        // The string is taken before the coin, car and control changes below, yet those changes
        // come back after the restart. So it refers to saved data rather than holding a copy of
        // it.
        string data = Fresh();
        PlayerManager.Instance.AddCoins(1234);
        CarManager.Instance.UnLockedOneCar(3);
        SetManager.Instance.ControlType = 0;
        Fresh(data);
        // The 5000 starting coins plus the 1234 added.
        Assert.Equal(6234, PlayerManager.Instance.Coins);
        Assert.False(CarManager.Instance.cars[3].Locked);
        Assert.Equal(0, SetManager.Instance.ControlType);
        // Counts both starts: the first Fresh and the one given data.
        Assert.Equal(2, PlayerManager.Instance.StartNum);
    }

    [Fact]
    public void TapToContinueShowsTheCarScreenWithTheBalances()
    {
        Fresh();
        Click("btnPlay");
        // Gives the switch from the title to the car screen time to finish before its labels are
        // read.
        Wait(1);
        Assert.Equal("5000", Text("txtPlayerCoins"));
        Assert.Equal("50", Text("txtPlayerTickets"));
        Assert.Equal("弗雷克", Text("txtCarName"));
        Assert.False(Shown("btnPlay"));
        NoErrors();
    }
}
