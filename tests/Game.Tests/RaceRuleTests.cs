/*
 * Checks driving and race rules in live race scenes, plus the star tables. Most tests start a
 * fresh save, load a map with RaceDriver.Start, and drive with GameHost presses or
 * RaceDriver.Drive, which steers toward the next rank waypoint. StarTablesOfEachMode calls
 * GameControll's private CalculateStar through reflection on objects built without constructors.
 * The elimination test times map 2's loss to within 0.1 s.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using static Play;
using static RaceDriver;

// Driving in a race, and the rules the races rest on.
public class RaceRuleTests
{
    [Fact]
    public void ButtonsAndTiltSteerBrakeSlowsAndTheToggles()
    {
        Fresh();
        Start(0);
        RCC_CarControllerV3 car = Race.playerCarControll;
        Drive(3);
        // Drive may leave the right steer held, so it is released first and only the left one
        // steers, giving −1.
        GameHost.Up("btnSteerRight");
        Assert.True(GameHost.Down("btnSteerLeft"));
        Wait(0.5f);
        Assert.Equal(-1, car.steerInput);
        GameHost.Up("btnSteerLeft");
        Wait(1);
        // The shown speed must lie within 5 below 1.5 × CurrentSpeed; a CurrentSpeed of 40 allows
        // 55 to 60.
        Assert.InRange(int.Parse(Text("txtCurrentSpeed")), car.CurrentSpeed * 1.5f - 5, car.CurrentSpeed * 1.5f);
        // Drive(3) runs 90 frames and then 1.5 s more pass, so about 4.5 s of race time shows 04
        // in the seconds field.
        Assert.Equal("04:", Text("txtSecond"));

        // Without steering the brake brakes (with steering it drifts), down to a stop.
        float speed = car.CurrentSpeed;
        // With no steering the brake does not drift: more than 20 speed is lost within a second
        // and the car stops within five, then moves again once released.
        Assert.True(GameHost.Down("btnBrakeA1"));
        Wait(1);
        Assert.False(car.driftingNow);
        Assert.True(car.CurrentSpeed < speed - 20);
        Wait(4);
        Assert.Equal(0, car.CurrentSpeed);
        GameHost.Up("btnBrakeA1");
        Wait(1);
        Assert.True(car.CurrentSpeed > 10);

        Click("btnControll");
        Assert.False(Shown("btnSteerLeft"));
        Assert.True(Shown("btnBrakeG"));
        Input.acceleration = new Vector3(0.4f, 0, 0);
        Engine.Step();
        // In the tilt layout the x tilt becomes steerInput directly, so 0.4 gives 0.4.
        Assert.Equal(0.4f, car.steerInput);
        NoErrors();
    }

    [Fact]
    public void HudShowsRankWithBadgeAndMarksTheCarAhead()
    {
        Fresh();
        Start(0);
        GameInfoView hud = GameInfoView.Instance;
        Assert.True(hud.uifollowTarget.gameObject.activeSelf);
        // Drives until the player is better than last of four, so the badge sprite at index rank −
        // 1 is the one shown.
        Drive(stop: () => Me.rank < 4);
        RankAni badge = Find<RankAni>("RankAni(Clone)");
        Assert.Same(badge.rankSprites[Me.rank - 1], badge.GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.Equal(Me.rank.ToString(), Text("txtRank"));
        Assert.Equal(5, MiniMap.Instance.transform.Cast<Transform>().Count(t => t.name == "Marker"));
        // With nitro the player reaches first place, where the marker over the car ahead is
        // hidden.
        Drive(nitro: true, stop: () => Me.rank == 1);
        Engine.Step();
        Assert.False(hud.uifollowTarget.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void RanksGoByLapsWaypointsAndDistanceAndTheRaceEndsAtTheLastLap()
    {
        Fresh();
        Start(0);
        List<RCC_AICarController> cars = Race.activeCars;
        // Race progress: laps × RaceScene.Points, plus waypoints passed, minus a hundredth of the
        // distance to the next one; lap 1, waypoint 5 and 200 units away give Points + 5 − 2.
        float Progress(RCC_AICarController c) =>
            c.lap * RaceScene.Points + c.currentRankWaypoint - Vector3.Distance(c.transform.position, GamePlay.Instance.rankWay.waypoints[c.nextRankWaypoint].position) / 100;
        // The check always returns false, so ranks are compared with progress every frame until
        // the race is over or Drive's time runs out.
        Drive(stop: () =>
        {
            RCC_AICarController[] order = cars.OrderBy(c => c.rank).ToArray();
            Assert.Equal(new[] { 1, 2, 3, 4 }, order.Select(c => c.rank));
            for (int i = 1; i < order.Length; i++) Assert.True(Progress(order[i - 1]) >= Progress(order[i]));
            return false;
        });
        Assert.True(Race.over);
        Assert.Equal(1, Me.lap);
        Assert.Equal(1, Race.lapdates.Count);
    }

    [Fact]
    public void StarTablesOfEachMode()
    {
        Fresh();
        MethodInfo calculate = typeof(GameControll).GetMethod("CalculateStar", BindingFlags.NonPublic | BindingFlags.Instance);
        RCC_AICarController player = new GameObject("car").AddComponent<RCC_AICarController>();
        // GetUninitializedObject skips constructors and field initializers, so only the player
        // car, lap and alltime set here feed CalculateStar, and currentMap chooses the map it
        // scores.
        int Stars<T>(int map, int rank, float time = 0, int lap = 1) where T : GameControll
        {
            MapManager.Instance.currentMap = MapManager.Instance.mapList[map];
            GameControll gc = (GameControll)RuntimeHelpers.GetUninitializedObject(typeof(T));
            gc.playerAICarControll = player;
            player.lap = lap;
            gc.alltime = time;
            calculate.Invoke(gc, new object[] { rank });
            return gc.star;
        }
        // Classic mode: rank 1 to 4 gives 3, 2, 1, 0 stars, and lap 0 gives none.
        Assert.Equal(new[] { 3, 2, 1, 0 }, new[] { 1, 2, 3, 4 }.Select(r => Stars<GC_Classics>(0, r)));
        Assert.Equal(0, Stars<GC_Classics>(0, 1, lap: 0));
        // Time limit on map 1: 30 s gives 3, up to 40 s gives 2, up to 50 s gives 1, and 50.5 s
        // gives 0.
        Assert.Equal(new[] { 3, 2, 2, 1, 1, 0 }, new[] { 30f, 30.5f, 40f, 40.5f, 50f, 50.5f }.Select(t => Stars<GC_LimitTime>(1, 4, t)));
        // Elimination on map 2 pays by rank on lap 2 and nothing while still on lap 1.
        Assert.Equal(new[] { 3, 2, 2, 1, 0 }, new[] { 1, 2, 3, 4, 5 }.Select(r => Stars<GC_WeedOut>(2, r, lap: 2)));
        Assert.Equal(0, Stars<GC_WeedOut>(2, 1, lap: 1));
        // The exam pays 3 stars for rank 1 and none for rank 2.
        Assert.Equal(new[] { 0, 3 }, new[] { 2, 1 }.Select(r => Stars<GC_Exam>(3, r)));
        Assert.Same(MapManager.Instance.mapList[3], MapManager.Instance.currentMap);
        // Map 0 keeps the 3 stars of the first call although later calls scored lower, so the
        // stored count only grows.
        Assert.Equal(3, MapManager.Instance.mapList[0].StarNum);
    }

    [Fact]
    public void NitroNeedsFuelOrNosAndRunsOneBoostAtATime()
    {
        Fresh();
        Start(0);
        RCC_CarControllerV3 car = Race.playerCarControll;
        float top = car.maxspeed;
        // With no boost running, the tank boost adds 20 to the top speed; the big nitro tapped
        // during it is refused and the 3 nitro stay.
        Assert.True(GameHost.Down("btnFullA1"));
        Engine.Step();
        Assert.True(car.Flame1.activeSelf);
        Assert.Equal(top + 20, car.maxspeed);
        Click("btnUseFull");
        Assert.Equal(3, PlayerManager.Instance.Nos);
        Wait(3.2f);
        Assert.False(car.Flame1.activeSelf);
        Assert.Equal(top, car.maxspeed);
        GameHost.Down("btnFullA1");
        Engine.Step();
        // Once the tank has run out after 3.2 s, pressing again starts no boost.
        Assert.False(Race.useFull);

        // Drifting (brake while steering at speed) fills the tank again.
        GameHost.Down("btnSteerLeft");
        Engine.Step();
        GameHost.Down("btnBrakeA1");
        Wait(1);
        Assert.True(car.driftingNow);
        // One second of drifting puts more than 1.9 into the tank, enough for another boost.
        Assert.True(Race.fullTime > 1.9f);
        GameHost.Up("btnBrakeA1");
        GameHost.Up("btnSteerLeft");
        GameHost.Down("btnFullA1");
        Engine.Step();
        Assert.True(car.Flame1.activeSelf);
        Wait(2.5f);

        // The big nitro spends one of the 3 nitro, adds 40 to the top speed and ends within 8.2 s.
        Click("btnUseFull");
        Assert.Equal(2, PlayerManager.Instance.Nos);
        Assert.Equal("X2", Text("txtNos"));
        Assert.True(car.Flame2.activeSelf);
        Assert.Equal(top + 40, car.maxspeed);
        Wait(8.2f);
        Assert.False(car.Flame2.activeSelf);
        Assert.Equal(top, car.maxspeed);
        NoErrors();
    }

    [Fact]
    public void WrongWayWarnsThenPutsTheCarBackOnTrack()
    {
        Fresh();
        Start(0);
        Drive(3);
        GameHost.Up("btnSteerLeft");
        GameHost.Up("btnSteerRight");
        // Facing backwards, the warning shows between 1.5 and 2.1 s; two seconds later the car
        // sits within 1 unit of its current rank waypoint, facing within 30° of the track.
        Me.transform.Rotate(new Vector3(0, 180, 0));
        Wait(1.5f);
        Assert.False(Shown("imgNixing"));
        Wait(0.6f);
        Assert.True(Shown("imgNixing"));
        Wait(2);
        Vector3 back = GamePlay.Instance.rankWay.waypoints[Me.currentRankWaypoint].position;
        Assert.True(Vector3.Distance(back, Me.transform.position) < 1);
        Assert.True(Vector3.Angle(Me.currentDir, Me.transform.forward) < 30);
        Wait(1);
        Assert.False(Shown("imgNixing"));
        NoErrors();
    }

    [Fact]
    public void EliminationEndsTheRaceWhenThePlayerIsLast()
    {
        Fresh();
        Start(2);
        // On map 2 the race ends between 14.9 and 15.1 s with 4 cars left; the player, last, gets
        // 0 stars, no coins and map 3 stays locked.
        Wait(14.9f);
        Assert.False(Race.over);
        Wait(0.2f);
        Assert.True(Race.over);
        Assert.Equal(4, Race.activeCars.Count);
        Wait(4);
        Assert.Equal(0, Race.star);
        Assert.Equal("失败", Text("txtFirstPass"));
        Assert.True(Shown("btnRunAgain"));
        Assert.Equal(5000, PlayerManager.Instance.Coins);
        Assert.True(MapManager.Instance.mapList[3].Locked);
        NoErrors();
    }
}
