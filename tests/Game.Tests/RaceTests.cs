/*
 * Plays one race of each mode the way a player would, from menu or map start through the results
 * panel, using the Play and RaceDriver helpers. Fresh resets the game, Click, Wait, Countdown and
 * Drive advance it, and Text and Shown read the interface. Race and Me expose the running race and
 * the player's car. The first test reaches map 0 through the menus, and the others jump straight
 * to map n with Start(n). Each test then checks the results panel, the coins, and map progress
 * such as stars, best times and unlocks.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using static RaceDriver;

// A race of each mode, from its scene to the results panel, driven as a player would.
public class RaceTests
{
    [Fact]
    public void RankRaceFromTheMapScreenPaysStarsAndUnlocksTheNextMap()
    {
        // The returned save data is kept so that Fresh(data) at the end can reload it and show
        // that the race results were stored.
        string data = Fresh();
        PlayerManager.Instance.GuideEd = true;
        // The clicks must go in this order, with a one-second wait after each so the next panel is
        // up before its button is pressed.
        foreach (string button in new[] { "btnPlay", "btnNext", "btnEpisode0", "btnClick" })
        {
            Click(button);
            Wait(1);
        }
        // After this wait scene "0" is active, but the steering button stays hidden until
        // Countdown has run.
        Wait(3.5f);
        Assert.Equal("0", Engine.ActiveScene);
        Assert.Equal("南欧", Text("txtName"));
        Assert.False(Shown("btnSteerLeft"));
        Countdown();
        Assert.IsType<GC_Classics>(Race);
        Assert.True(Shown("btnSteerLeft"));
        Assert.Equal("/4", Text("txtCarsNum"));
        Assert.Equal("/1", Text("txtLapNum"));
        Assert.Equal("X3", Text("txtNos"));

        // Wait(4) after the finish gives the results panel time to fill in.
        Drive(nitro: true);
        Wait(4);
        Assert.Equal("1", Text("txtRank"));
        Assert.Equal(3, Race.star);
        Assert.True(Shown("star2"));
        Assert.Equal(Help.FormatSeconds(Race.alltime), Text("txtTime"));
        Assert.Equal("1500", Text("txtAllRecond"));
        Assert.Equal(5000 + 500 + 1000, PlayerManager.Instance.Coins);
        Map map0 = MapManager.Instance.mapList[0];
        Assert.Equal(3, map0.StarNum);
        Assert.Equal(Race.alltime, map0.BestTime);
        // Winning map 0 unlocks map 1 and also makes it the current map.
        Assert.False(MapManager.Instance.mapList[1].Locked);
        Assert.Same(MapManager.Instance.mapList[1], MapManager.Instance.currentMap);

        Click("btnContinue");
        Wait(1);
        Assert.Equal("Garage", Engine.ActiveScene);
        Assert.True(Shown("btnEpisode0"));
        NoErrors();
        float best = map0.BestTime;
        // The reloaded game must report the same stars, best time, unlock and coins as before:
        // 6500 is the 5000 + 500 + 1000 from the coin check after the race.
        Fresh(data);
        Assert.Equal(3, MapManager.Instance.mapList[0].StarNum);
        Assert.Equal(best, MapManager.Instance.mapList[0].BestTime);
        Assert.False(MapManager.Instance.mapList[1].Locked);
        Assert.Equal(6500, PlayerManager.Instance.Coins);
    }

    [Fact]
    public void TimeRaceShowsItsTargetsAndRunAgainPaysTheRecord()
    {
        Fresh();
        Start(1);
        Assert.IsType<GC_LimitTime>(Race);
        Assert.Equal("00:30:00", Text("txtThreeStar"));
        Assert.Equal("00:40:00", Text("txtTwoStar"));
        Assert.Equal("00:50:00", Text("txtOneStar"));
        Drive();
        Wait(4);
        float first = Race.alltime;
        // A first run at or under 30 seconds earns all three stars, and with no earlier best the
        // record label stays hidden.
        Assert.True(first <= 30);
        Assert.Equal(3, Race.star);
        Assert.False(Shown("txtRecord"));
        Assert.Equal(6500, PlayerManager.Instance.Coins);

        // Run Again keeps map 1 as the current map, so the second run is compared with the first
        // run's time.
        Click("btnRunAgain");
        Assert.Same(MapManager.Instance.mapList[1], MapManager.Instance.currentMap);
        Countdown();
        Drive(nitro: true);
        Wait(4);
        // A faster second run shows the old best and the time gained, in green, pays 1000 + 100
        // more and becomes the stored best time.
        Assert.True(Race.alltime < first);
        Assert.Equal("超越", Text("txtFirstPass"));
        Assert.Equal(Help.FormatSeconds(first), Text("txtBestTime"));
        Assert.Equal("<color=green>" + Help.FormatSeconds(first - Race.alltime) + "</color>", Text("txttime"));
        Assert.Equal(6500 + 1000 + 100, PlayerManager.Instance.Coins);
        Assert.Equal(Race.alltime, MapManager.Instance.mapList[1].BestTime);
        NoErrors();
    }

    [Fact]
    public void EliminationRaceTakesOutTheLastCarAndShowsTheLapSigns()
    {
        Fresh();
        Start(2);
        Assert.IsType<GC_WeedOut>(Race);
        // The elimination timer starts at 15, so after driving to second 10 the player's out-time
        // reads 15 - 10 = 5.
        Assert.Equal("15", Text("txtNexteltminationTime"));
        Drive(stop: () => Race.second >= 10);
        Assert.Equal("5", Text("txtPlayerOutTime"));
        RCC_AICarController last = null;
        // Each step records the lowest-ranked car until a car drops out, so last holds the car
        // that was last just before the elimination.
        Drive(stop: () =>
        {
            if (Race.activeCars.Count < 4) return true;
            last = Race.activeCars.OrderBy(c => c.rank).Last();
            return false;
        });
        Assert.Equal(15, Race.second);
        Assert.False(last.gameObject.activeSelf);
        Assert.Equal(last.racername + "  淘汰", Text("txtOut"));
        Assert.Equal("/3", Text("txtCarsNum"));

        // The sign parent is read here, before the lap changes, so its children can be listed
        // after the finish.
        Transform sign = GamePlay.Instance.currentLevel.Go.transform;
        Drive(stop: () => Me.lap == 1);
        Assert.True(Shown("LAP2(Clone)"));
        Assert.Equal("2", Text("txtLap"));
        Drive(nitro: true);
        Wait(4);
        // After the finish only the finish sign is left under that parent.
        Assert.Equal(new[] { "FINISH(Clone)" }, sign.Cast<Transform>().Select(t => t.name));
        Assert.Equal(new[] { "Lap1", "Lap2" }, GameHost.Active("lap").Select(g => g.GetComponent<UnityEngine.UI.Text>().text));
        Assert.Equal(Help.FormatSeconds(Race.alltime), Text("txtTime"));
        Assert.Contains("淘汰", GameHost.Active("time").Select(g => g.GetComponent<UnityEngine.UI.Text>().text));
        Assert.True(Race.star > 0);
        // Finishing map 2 unlocks episode 1, and the current map moves to map 4, not map 3.
        Assert.False(MapManager.Instance.Episodes[1].EpisodeLocked);
        Assert.Same(MapManager.Instance.mapList[4], MapManager.Instance.currentMap);
        NoErrors();
    }

    [Fact]
    public void ExamWonAtFirstPlaceUnlocksItsChapterOnContinue()
    {
        Fresh();
        Start(3);
        Assert.IsType<GC_Exam>(Race);
        Drive(nitro: true);
        Wait(4);
        Assert.Equal(1, Me.rank);
        Assert.Equal(3, Race.star);
        Assert.Equal("你通过了考试,解锁了新章节", Text("txtMessageTuSi"));
        Assert.True(Shown("btnContinue"));
        Assert.False(Shown("btnRunAgain"));
        Assert.Equal(5000 + 500 + 3000, PlayerManager.Instance.Coins);
        // An exam win pays coins but keeps no best time for the map.
        Assert.Equal(0, MapManager.Instance.mapList[3].BestTime);

        Click("btnContinue");
        Wait(1);
        Assert.Equal("Garage", Engine.ActiveScene);
        // Continue unlocks every map of episode 0 and sets map 0 as the current map again.
        Assert.All(MapManager.Instance.Episodes[0].maps, m => Assert.False(m.Locked));
        Assert.Same(MapManager.Instance.mapList[0], MapManager.Instance.currentMap);
        NoErrors();
    }
}
