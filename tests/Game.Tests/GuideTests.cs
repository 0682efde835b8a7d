/*
 * Checks the tutorial scene "Guide", which the first level start loads while PlayerManager.GuideEd
 * is false. StartFirstLevel taps from the title to the first level card, waiting a second after
 * each tap. Tap presses a driving button and, unless told to hold it, lifts it on the object it
 * pressed. The main test walks every hint, each of which keeps time stopped until its button is
 * used, then restarts on the same folder to see the real level scene "0" load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Play;
using static RaceDriver;

// The tutorial, which the first level start plays instead of the level.
public class GuideTests
{
    static void StartFirstLevel()
    {
        foreach (string button in new[] { "btnPlay", "btnNext", "btnEpisode0", "btnClick" })
        {
            Click(button);
            Wait(1);
        }
    }

    // A finger on a driving button and off it again: the lift goes to the object it pressed.
    static void Tap(string name, bool lift = true)
    {
        // The object is taken before the press so the lift goes to that same object.
        GameObject go = GameHost.Active(name).First();
        Assert.True(GameHost.Down(name), "could not press " + name);
        Engine.Step();
        if (lift) Pointer.Up(go, Vector2.zero);
    }

    [Fact]
    public void TheFirstLevelStartPlaysTheTutorialThroughItsHintsAndThenLevelsLoadTheirOwnScene()
    {
        string data = Fresh();
        StartFirstLevel();
        Assert.Equal("Guide", Engine.ActiveScene);
        Countdown();
        Assert.IsType<GC_Guide>(Race);
        // Time stays frozen after the countdown until btnA picks control type 1.
        Assert.Equal(0, Time.timeScale);
        Click("btnA");
        Assert.Equal(1, SetManager.Instance.ControlType);
        Wait(2.5f);
        Assert.Equal("Top to control direction", Text("txtDes"));
        Assert.Equal(0, Time.timeScale);
        Tap("btnSteerLeft");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("txtDes"));
        Wait(3);
        Assert.Equal("Tap to use Nitro sprint", Text("txtDes"));
        Tap("btnFullA1");
        Assert.True(Race.useFull);
        Wait(1);
        Assert.Equal("Tap again to use", Text("txtDes"));
        Tap("btnFullA1");
        Wait(4.5f);
        Assert.Equal("Tap to brake or reserver", Text("txtDes"));
        // During the brake hint the steer button is disabled, so only the brake moves the tutorial
        // on.
        Assert.False(Find<UnityEngine.UI.Button>("btnSteerLeft").interactable);
        Tap("btnBrakeA1");
        Wait(5);
        Assert.Equal("Hold steering wheel and brake gently to complete drift", Text("txtDes"));
        // Both buttons stay held, since the drift hint needs steering and braking at once.
        Tap("btnSteerLeft", false);
        Tap("btnBrakeA1", false);
        Assert.False(Shown("txtDes"));
        Assert.Equal(1, Time.timeScale);
        // GuideEd is still false here; the restart below shows it true once the scene has gone
        // back to the Garage.
        Assert.False(PlayerManager.Instance.GuideEd);
        Wait(5.5f);
        Assert.Equal("Garage", Engine.ActiveScene);
        NoErrors();

        Fresh(data);
        Assert.True(PlayerManager.Instance.GuideEd);
        StartFirstLevel();
        Wait(5);
        Assert.Equal("0", Engine.ActiveScene);
        Countdown();
        Assert.IsType<GC_Classics>(Race);
        NoErrors();
    }

    [Fact]
    public void ReachingTheLastLapEndsTheTutorialToo()
    {
        Fresh();
        StartFirstLevel();
        Countdown();
        Click("btnA");
        // Setting the lap to the map's lap count ends the tutorial within a tenth of a second,
        // with GuideEd set.
        Me.lap = MapManager.Instance.currentMap.lap;
        Wait(0.1f);
        Assert.Equal("Garage", Engine.ActiveScene);
        Assert.True(PlayerManager.Instance.GuideEd);
        NoErrors();
    }
}
