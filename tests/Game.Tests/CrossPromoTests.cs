using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// LcAds and AdsWL: the cross-promotion setup from the ad server stand-in, button and full-screen
// ads, and the package check that quits the start before them. No scene of the host holds LcAds (it
// would quit the start at once), so each test places it in the running Garage as a scene would hold
// it. After its Start has quit, the tests run the frames themselves (Engine.Run stops at a quit).
public class CrossPromoTests
{
    static readonly string adServerDir = Path.Combine(AppContext.BaseDirectory, "AdServer");
    static readonly string adServer = AdServer.Start(adServerDir);

    static LcAds Place(bool withServer = true)
    {
        Environment.SetEnvironmentVariable("GAME_ADS_SERVER", withServer ? adServer : null);
        Fresh();
        foreach (string f in new[] { "drift.png", "truck.png", "city.png" }) File.Delete(new FileManager().PathForFile(f));
        LcAds lc = new GameObject("LcAds").AddComponent<LcAds>();
        lc.gameImg = new Texture2D(60, 60) { name = "gameImg" };
        lc.gameClose = new Texture2D(45, 46) { name = "gameClose" };
        Engine.Step();
        return lc;
    }

    static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Step(); }

    static GameWL Ad(string name) { return AdsWL.gameWLManager.gameWLS.Cast<GameWL>().First(a => a.name == name); }

    [Fact]
    public void ThePackageCheckQuitsTheStart()
    {
        Place();
        Assert.False(GameManager.CheckPackage());
        Assert.Contains("Application.Quit", Engine.Events);
        int frame = Engine.FrameCount;
        Wait(1);
        Assert.Equal(frame, Engine.FrameCount);
        NoErrors();
    }

    [Fact]
    public void TheSetupIsReadIntoTheManager()
    {
        Place();
        Frames(1);
        GameWLManager m = AdsWL.gameWLManager;
        Assert.Equal(7, m.id);
        Assert.Equal("banner-7", AdsIds.admobBannerId);
        Assert.Equal(new Vector2(30, 20), m.menuShowPos);
        Assert.Equal(new Vector2(10, 400), m.playShowPos);
        Assert.Equal(new Vector2(0, 410), m.storeShowPos);
        // "Old Drift" came first with the same package as "Drift King", which replaced it.
        Assert.Equal(new[] { "Truck Run", "Drift King", "City Racer" }, m.gameWLS.Cast<GameWL>().Select(a => a.name));
        Assert.False(Ad("Truck Run").bMenuShow);
        GameWL drift = Ad("Drift King");
        Assert.True(drift.bMenuShow && drift.bPlayShow && !drift.bStoreShow && !drift.bExitShow);
        Assert.Equal((0, 180, 2), (drift.adtype, drift.showinterval, drift.showcount));
        Assert.Equal((1, 1, 1), (Ad("City Racer").adtype, Ad("City Racer").showinterval, Ad("City Racer").showcount));
        NoErrors();
    }

    [Fact]
    public void WithoutTheServerNothingIsSetUpOrDrawn()
    {
        Place(withServer: false);
        Frames(3);
        Assert.Empty(AdsWL.gameWLManager.gameWLS);
        Assert.Equal(-1, AdsWL.gameWLManager.id);
        Assert.DoesNotContain(Engine.GuiDrawn, d => d.StartsWith("GUI button"));
        NoErrors();
    }

    [Fact]
    public void AButtonAdIsDownloadedScaledDrawnAndOpensTheStore()
    {
        LcAds lc = Place();
        Frames(2);
        byte[] image = File.ReadAllBytes(Path.Combine(adServerDir, "drift.png"));
        Assert.Equal(image, File.ReadAllBytes(new FileManager().PathForFile("drift.png")));
        // 50x25 on a 1280-wide screen (xScale 1.6).
        Assert.Equal((80, 40), (Ad("Drift King").texture.width, Ad("Drift King").texture.height));
        // The menu row starts at (30, 20) scaled by 1.6; Truck Run is not shown in the menu.
        Assert.Equal(new[] { "GUI button @48,32", "GUI button @0,0", "GUI button gameClose" }, Engine.GuiDrawn);
        Click("@48,32");
        Assert.Contains("OpenURL market://details?id=com.promo.drift", Engine.Events);
        // A download the server answers with an error keeps the image already saved.
        Ad("Drift King").img = "http://api.adserver.example/ads/img/gone.png";
        lc.DownloadImg(Ad("Drift King"));
        Frames(2);
        Assert.Equal(image, File.ReadAllBytes(new FileManager().PathForFile("drift.png")));
        NoErrors();
    }

    [Fact]
    public void AFullScreenAdShowsAtMostShowcountTimesOpensTheStoreAndCloses()
    {
        Place();
        Frames(2);
        Assert.Contains("GUI button @0,0", Engine.GuiDrawn);
        Assert.Contains("GUI button gameClose", Engine.GuiDrawn);
        Click("@0,0");
        Assert.Contains("OpenURL market://details?id=com.promo.city", Engine.Events);
        Click("gameClose");
        Assert.DoesNotContain("GUI button @0,0", Engine.GuiDrawn);
        Frames(60);
        Assert.DoesNotContain("GUI button @0,0", Engine.GuiDrawn);
        Assert.Equal(1, Ad("City Racer").hasShowCount);
        NoErrors();
    }
}
