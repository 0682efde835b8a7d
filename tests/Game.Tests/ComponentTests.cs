/*
 * Each test starts from Fresh. It then reaches a scene the game builds (the car screen after
 * btnPlay, or a race scene loaded by map id) or builds objects by hand. It moves time with
 * Engine.Step for one frame or Wait for seconds, and checks component state, the Engine.Events log
 * or the Engine.GuiDrawn list. Made builds a panel as a prefab instance arrives, with its fields
 * set before it wakes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Play;

// Components that no code calls: they work where a scene holds them (the Garage's 3D tap, the race
// minimap), or on an object made here as a scene would hold it.
public class ComponentTests
{
    [Fact]
    public void AShortTapOnTheCarStandRunsItsClickButADragOrALongPressDoesNot()
    {
        Fresh();
        Click("btnPlay");
        Wait(1);
        GameObject surface = CarsView.Instance.dragCamera.gameObject;
        Transform stand = CarsView.Instance.CarPos;
        int clicks = 0;
        stand.GetComponent<MyButton>().RegisterClick(() => clicks++);
        // The tap target is the screen point one unit above the stand, as the touch map's camera
        // projects it.
        Vector2 car = surface.GetComponent<TouchMap>().MainCamera.WorldToScreenPoint(stand.position + Vector3.up);
        // A screen point away from the stand, so a tap there hits nothing.
        Vector2 beside = new Vector2(100, 650);

        // Three gestures that must not count as a click: a one-frame tap beside the car, a press
        // dragged 40 pixels, and a press held 0.6 s.
        Pointer.Down(surface, beside); Engine.Step(); Pointer.Up(surface, beside);
        Pointer.Down(surface, car); Pointer.Drag(surface, car + new Vector2(40, 0)); Pointer.Up(surface, car + new Vector2(40, 0));
        Pointer.Down(surface, car); Wait(0.6f); Pointer.Up(surface, car);
        Assert.Equal(0, clicks);
        // The ?. covers a button source that has played nothing yet and so has no clip.
        Assert.NotEqual("click", SoundManager.Instance.btnAudioSource.clip?.name);

        // Only a press and release one frame apart on the car counts, and it also plays the click
        // sound.
        Pointer.Down(surface, car); Engine.Step(); Pointer.Up(surface, car);
        Assert.Equal(1, clicks);
        Assert.Equal("click", SoundManager.Instance.btnAudioSource.clip.name);
        NoErrors();
    }

    [Fact]
    public void MinimapMarkersFollowTheCarsAndGoWhenDisabled()
    {
        Fresh();
        MapManager.Instance.currentMap = MapManager.Instance.mapList[0];
        UnityEngine.SceneManagement.SceneManager.LoadScene(MapManager.Instance.currentMap.sceneId.ToString());
        Wait(12);
        MiniMap map = MiniMap.Instance;
        Transform car = GameMgr.Instance.gameControll.playerCarControll.transform;
        MapMarker marker = car.GetComponent<MapMarker>();
        // The markers move on the physics step before the cars': they trail by one step.
        Vector3 at = marker.markerImage.rectTransform.localPosition;
        // The marker's local x and y are the car's x and z offsets from the map centre, times
        // map.f. For example, a car 10 east and 5 north of the centre with f 2 expects (20, 10,
        // 0).
        Vector3 expected = new Vector3(car.position.x - map.Centre.position.x, car.position.z - map.Centre.position.z, 0) * map.f;
        Assert.Same(map.transform, marker.markerImage.transform.parent);
        Assert.InRange((at - expected).magnitude, 0, 0.5f);
        // The marker's z turns opposite to the car's yaw. A yaw of 90 expects 270, and DeltaAngle
        // lets a reading of -90 match it.
        Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(360 - car.eulerAngles.y, marker.markerImage.rectTransform.localEulerAngles.z)), 0, 3);

        marker.Disabled();
        Engine.Step();
        // Compared with == so that a destroyed component counts as null, as UnityEngine.Object
        // equality makes it.
        Assert.True(marker.markerImage == null);
        NoErrors();
    }

    [Fact]
    public void TheFloorScrollsAndBlendsToTheCarColour()
    {
        Fresh();
        Click("btnPlay");
        Wait(1);
        Material floor = CarsView.Instance.scr.mat[0];
        Vector2 before = floor.GetTextureOffset("_MainTex");
        Wait(1);
        // The floor's x offset grows by one for each second of game time, checked to two decimals.
        Assert.Equal(before.x + 1, floor.GetTextureOffset("_MainTex").x, 2);
        Color car = CarManager.Instance.currentColor;
        // The tint is the car colour at alpha 0.75.
        Assert.Equal(new Color(car.r, car.g, car.b, .75f), floor.GetColor("_TintColor"));
    }

    [Fact]
    public void DelayHidesItsObjectUntilItsTimeAndTheDestroyerRemovesItsObject()
    {
        Fresh();
        GameObject badge = new GameObject("badge");
        badge.AddComponent<Delay>().delayTime = 1f;
        GameObject spark = new GameObject("spark");
        spark.AddComponent<DelayedDestroyController>();
        Engine.Step();
        // One frame is enough to hide the badge, which has a one-second delay.
        Assert.False(badge.activeSelf);
        Wait(0.9f);
        Assert.False(badge.activeSelf);
        Wait(0.2f);
        Assert.True(badge.activeSelf);
        // After about 2.4 s the spark still exists; by about 2.6 s it has been destroyed.
        Wait(1.3f);
        Assert.True(spark != null);
        Wait(0.2f);
        Assert.True(spark == null);
        NoErrors();
    }

    [Fact]
    public void AudioSourceManagerPlaysClipsByNameUnlessMuted()
    {
        Fresh();
        AudioSourceManager audio = new GameObject("Audio").AddComponent<AudioSourceManager>();
        audio.allClips = new[] { AudioClip.Create("BGM0", 60), AudioClip.Create("click", 0.2f) };
        // With these arguments the music plays looped, but the button clip does not play.
        audio.Init(false, true);
        audio.PlayBackGroundMusic("BGM0");
        audio.PlayButtonSound("click");
        Assert.Equal("BGM0", audio.BgmAudioSource.clip.name);
        Assert.True(audio.BgmAudioSource.isPlaying && audio.BgmAudioSource.loop);
        Assert.DoesNotContain(audio.audioSources, s => s.isPlaying);

        audio = new GameObject("Audio").AddComponent<AudioSourceManager>();
        audio.allClips = new[] { AudioClip.Create("click", 0.2f) };
        // With the arguments swapped, the button clip plays.
        audio.Init(true, false);
        audio.PlayButtonSound("click");
        Assert.Contains(audio.audioSources, s => s.isPlaying && s.clip.name == "click");
        Assert.False(audio.BgmAudioSource.isPlaying);
        // Clips are looked up by name; this manager holds only "click", so "horn" throws.
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => audio.PlayGameSound("horn"));
    }

    [Fact]
    public void ParticleAndAnimationPlaysEveryEffectOnceOrLooped()
    {
        Fresh();
        ParticleAndAnimation fx = new GameObject("fx").AddComponent<ParticleAndAnimation>();
        ParticleSystem sparks = new GameObject("sparks").AddComponent<ParticleSystem>();
        sparks.transform.SetParent(fx.transform);
        GameObject smoke = new GameObject("smoke");
        smoke.transform.SetParent(fx.transform);
        // The smoke is made inactive before its components are added, yet after one step they play
        // too.
        smoke.SetActive(false);
        ParticleSystem smokePs = smoke.AddComponent<ParticleSystem>();
        Animation flag = smoke.AddComponent<Animation>();
        Engine.Step();
        Assert.True(sparks.isPlaying && smokePs.isPlaying && flag.isPlaying);
        Assert.False(sparks.loop || smokePs.loop);
        Assert.Equal(WrapMode.Once, flag.wrapMode);
        // PlayLoop switches every particle system to loop and the animation to WrapMode.Loop.
        fx.PlayLoop();
        Assert.True(sparks.loop && smokePs.loop);
        Assert.Equal(WrapMode.Loop, flag.wrapMode);
    }

    [Fact]
    public void ShowFPSLabelsTheFrameRateAlsoWhilePaused()
    {
        Fresh();
        new GameObject("FPS").AddComponent<ShowFPS>();
        // With game time stopped, the label must still show a rate near 30.
        Time.timeScale = 0;
        Wait(2);
        string label = Engine.GuiDrawn.Single(g => g.StartsWith("GUI label "));
        // Substring(10) drops the "GUI label " prefix, so "GUI label 30.0" gives 30.0.
        Assert.Equal(30f, float.Parse(label.Substring(10), System.Globalization.CultureInfo.InvariantCulture), 1);
    }

    [Fact]
    public void TheRatePromptStaysUntilAButtonAndTheRewardDialogShowsAfterItsWait()
    {
        Fresh();
        RatePanel rate = Made<RatePanel>();
        RewardPanel reward = Made<RewardPanel>();
        Wait(1);
        Assert.True(rate != null && reward != null);
        // At one second the reward dialog is still hidden; by 2.5 s it shows.
        Assert.False(reward.TanKuang.activeSelf);
        Wait(1.5f);
        Assert.True(reward.TanKuang.activeSelf);
        Assert.True(rate.btnRate.Click());
        Engine.Step();
        // Tapping rate destroys the panel on the next step and logs an OpenURL to the store page
        // of the game's package.
        Assert.True(rate == null);
        Assert.Contains("OpenURL market://details?id=" + GameLc.packageName, Engine.Events);
        NoErrors();
    }

    /// <summary>A panel with its references filled before its Awake, as a prefab holds it.</summary>
    static T Made<T>() where T : Component
    {
        GameObject panel = new GameObject(typeof(T).Name);
        // Made inactive first, so that the component added next does not run Awake until
        // SetActive(true). SceneFields.Fill sets its references in between.
        panel.SetActive(false);
        T c = panel.AddComponent<T>();
        SceneFields.Fill(c, panel.transform);
        panel.SetActive(true);
        return c;
    }

    [Fact]
    public void TheBlobShadowHangsAboveItsParentAndTestRotationTurnsAboutZ()
    {
        Fresh();
        GameObject car = new GameObject("car");
        car.transform.position = new Vector3(3, 0, 4);
        car.transform.rotation = Quaternion.Euler(0, 90, 0);
        GameObject shadow = new GameObject("shadow");
        shadow.transform.SetParent(car.transform);
        shadow.AddComponent<BlobShadowController>();
        TestRotation spinner = new GameObject("spinner").AddComponent<TestRotation>();
        Wait(1);
        // The shadow takes its parent's x and z and sits at a fixed height above it.
        Assert.Equal(new Vector3(3, 8.246965f, 4), shadow.transform.position);
        Assert.Equal(Vector3.down, shadow.transform.forward);
        // It faces down, with its up along the car's forward, which is world right after the
        // 90-degree yaw.
        Assert.Equal(Vector3.right, shadow.transform.up);
        // TestRotation turns the spinner 2 degrees about z in one second.
        Assert.Equal(2f, spinner.transform.eulerAngles.z, 2);
        NoErrors();
    }
}
