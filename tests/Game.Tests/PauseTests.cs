/*
 * Checks the pause panel and the in-race toggles in map 0's race. Race0 starts a fresh save, loads
 * the race through RaceDriver.Start and runs one more second. The tests cover the freeze and the
 * race clock, resume and its half-second animation, restart, menu, the control and camera choices,
 * and the nitro offer. Saved volumes and settings are read back by restarting on the same data
 * folder.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;
using static RaceDriver;

// The pause panel and the in-race toggles, in the race scene of map 0.
public class PauseTests
{
    static string Race0()
    {
        string data = Fresh();
        Start(0);
        // The extra second runs the race past the countdown before any tap.
        Wait(1);
        return data;
    }

    [Fact]
    public void PauseFreezesTheRaceAndResumePlaysTheAnimationThenSavesTheVolumes()
    {
        string data = Race0();
        Click("btnPause");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Shown("btnPause"));
        Assert.False(Race.playerCarControll.engineSoundOn.enabled);
        Assert.True(SoundManager.Instance.musicAudioCSource.enabled);
        Assert.Equal("继续游戏", Find<Button>("btnResume").GetComponentInChildren<Text>().text);
        Assert.Equal("摄像机", Text("Text (1)"));
        Assert.Contains("activity showInterstitialAd", Engine.Events);
        // With timeScale 0 a second of engine time must leave the race clock unchanged.
        float time = Race.time;
        Wait(1);
        Assert.Equal(time, Race.time);
        // The sliders are set directly; the values are only checked after the restart below.
        Find<Slider>("musicSlider").value = 0.3f;
        Find<Slider>("soundSlider").value = 0.6f;

        Click("btnResume");
        // Right after resume the animation plays and time stays frozen; half a second later the
        // panel is gone and time runs.
        Assert.True(Shown("pauseAni"));
        Assert.Equal(0, Time.timeScale);
        Wait(0.5f);
        Assert.False(Shown("pauseAni"));
        Assert.False(Shown("imgPause"));
        Assert.True(Shown("btnPause"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Race.time > time);
        Assert.Equal(0.3f, SoundManager.Instance.musicAudioCSource.volume);
        Assert.True(Race.playerCarControll.engineSoundOn.enabled);
        NoErrors();
        // Restarting on the same folder shows that resuming saved both slider values.
        Fresh(data);
        Assert.Equal(0.3f, SetManager.Instance.MusicVolume);
        Assert.Equal(0.6f, SetManager.Instance.SoundVolume);

        // With the sound muted the race music is loaded but stopped, and a resume leaves it so.
        UnityEngine.PlayerPrefs.SetInt(SoundManager.STR_MUTE, 1);
        Fresh(data);
        Start(0);
        Click("btnPause");
        Click("btnResume");
        Wait(0.5f);
        Assert.False(SoundManager.Instance.musicAudioCSource.isPlaying);
    }

    [Fact]
    public void RestartShowsAnInterstitialAndReloadsTheSameRace()
    {
        Race0();
        GameControll before = Race;
        Click("btnPause");
        // Clearing the events means the check below sees only the ad that the restart shows, not
        // the one from the pause.
        Engine.Events.Clear();
        Click("btnRestart");
        Assert.Contains("activity showInterstitialAd", Engine.Events);
        Assert.Equal("0", Engine.ActiveScene);
        Assert.Equal(1, Time.timeScale);
        // One more frame is needed before Race returns the reloaded scene's GameControll.
        Engine.Step();
        Assert.NotSame(before, Race);
        Countdown();
        Assert.True(Shown("btnPause"));
        NoErrors();
    }

    [Fact]
    public void MenuForfeitsTheRaceAndOpensTheCarScreen()
    {
        Race0();
        Click("btnPause");
        Click("btnMenu");
        Wait(1);
        Assert.Equal("Garage", Engine.ActiveScene);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("弗雷克", Text("txtCarName"));
        // Leaving by the menu gives no stars, and the coins stay at the fresh 5000.
        Assert.Equal(0, MapManager.Instance.mapList[0].StarNum);
        Assert.Equal(5000, PlayerManager.Instance.Coins);
        NoErrors();
    }

    [Fact]
    public void ControlAndCameraPickedInThePauseApplyAtOnce()
    {
        Race0();
        Click("btnPause");
        Click("btnGray");
        Assert.Equal(0, SetManager.Instance.ControlType);
        // btnGray picks control 0 and its button turns white; after resume the brake for that
        // layout shows and the steer buttons do not.
        Assert.Equal(Color.white, Find<Button>("btnGray").image.color);
        Click("btnNextCamera");
        Assert.Equal("前置", Text("txtCamera"));
        Assert.Equal(RCC_Camera.CameraMode.FPS, RCC_Camera.Instance.cameraMode);
        Click("btnResume");
        Wait(0.5f);
        Assert.True(Shown("btnBrakeG"));
        Assert.False(Shown("btnSteerLeft"));
        NoErrors();
    }

    [Fact]
    public void InRaceTogglesChangeTheSavedControlAndCameraTheyStartFrom()
    {
        Race0();
        // Toggling during the race changes the layout and camera, and the pause panel then shows
        // the same choices.
        Click("btnControll");
        Click("btnCamera");
        Assert.True(Shown("btnBrakeG"));
        Assert.Equal(RCC_Camera.CameraMode.FPS, RCC_Camera.Instance.cameraMode);
        Click("btnPause");
        Assert.Equal("前置", Text("txtCamera"));
        Assert.Equal(Color.white, Find<Button>("btnGray").image.color);
        Click("btnArrow");
        Click("btnResume");
        Wait(0.5f);
        // btnArrow in the pause moved away from control 0, so this toggle lands back on 0 with its
        // brake button shown.
        Click("btnControll");
        Assert.Equal(0, SetManager.Instance.ControlType);
        Assert.True(Shown("btnBrakeG"));
        NoErrors();
    }

    [Fact]
    public void BigNitroWithNoNosOpensTheOfferWhoseVideoRefillsIt()
    {
        Race0();
        // GetNos takes all 3 starting nitro, so the big nitro opens the offer instead of boosting.
        PlayerManager.Instance.GetNos(3);
        Click("btnUseFull");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("imgNos"));
        Assert.False(Shown("imgPause"));
        Assert.False(Shown("btnNos0"));
        Assert.Equal("看广告领氮气", Text("Text"));
        Assert.Equal("继续游戏", Find<Button>("btnNosResume").GetComponentInChildren<Text>().text);
        // While the offer is open every audio source is off.
        Assert.All(Object.FindObjectsOfType<AudioSource>(), a => Assert.False(a.enabled));
        Click("btnGetFreeNos");
        Wait(Android.VideoSeconds + 0.5f);
        // The video refills the nitro to 3, which the HUD shows as "X3" after resuming.
        Assert.Equal(3, PlayerManager.Instance.Nos);
        Click("btnNosResume");
        Wait(0.5f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("X3", Text("txtNos"));
        Assert.True(SoundManager.Instance.musicAudioCSource.enabled);
        NoErrors();
    }
}
