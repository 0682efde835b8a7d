// Builds a race scene ("0", "1", "2" by the map's sceneid, and "Guide"), as its scene file would
// hold it: a round track whose rank and AI waypoints the cars follow, one level with the start
// grid, and the race panels on a canvas. Templates (prefabs) wait under an inactive holder.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// GameHost.Start calls Register, so the race scenes exist by name beside the Garage.
/// </summary>
public static class RaceScene
{
    /// <summary>
    /// Radius and Points together set the waypoint spacing: 16 points on a circle of radius 72 lie
    /// about 28 units apart along the arc (2π·72/16 ≈ 28.3).
    /// </summary>
    public const float Radius = 72f;
    public const int Points = 16;

    public static void Register()
    {
        // The three map scenes share one layout. Only "Guide" differs, through the flag that ends
        // up in GamePlay.guideScene.
        foreach (string s in new[] { "0", "1", "2" }) Engine.Scenes[s] = () => Build(false);
        Engine.Scenes["Guide"] = () => Build(true);
    }

    public static Vector3 Waypoint(int i)
    {
        // The angle grows with i: i = 0 gives (0, 0, -72) and i = 4 gives (72, 0, 0), so travel
        // goes from -z to +x. i = 16 gives back the point of i = 0.
        float a = 2 * Mathf.PI * i / Points;
        return new Vector3(Radius * Mathf.Sin(a), 0, -Radius * Mathf.Cos(a));
    }

    public static void Build(bool guide)
    {
        // The same linear curve as in the Garage.
        Obj("UIAnimation", null, typeof(UIAnimation)).GetComponent<UIAnimation>().anic = AnimationCurve.Linear(0, 0, 1, 1);
        Obj("TimeWJ", null, typeof(TimeWJ));
        // Templates sit under an inactive root object, apart from the track.
        GameObject templates = Off(Obj("Prefabs", null));

        // The track: a circle, travelled counter-clockwise seen from above; waypoint 0 is the line.
        GameObject track = Obj("Track", null);
        RankWaypointsContainer rankWay = Obj("RankWay", track.transform).AddComponent<RankWaypointsContainer>();
        RCC_AIWaypointsContainer aiWay = Obj("AIWay", track.transform).AddComponent<RCC_AIWaypointsContainer>();
        for (int i = 0; i < Points; i++)
        {
            // The same transforms, created under RankWay, go into both lists, so the rank path and
            // the AI path are one loop of 16 points in the same order.
            Transform p = Obj(i.ToString(), rankWay.transform).transform;
            p.position = Waypoint(i);
            rankWay.waypoints.Add(p);
            aiWay.waypoints.Add(p);
        }
        // Both containers take the track as target, and the track's origin is the circle's centre.
        rankWay.target = track.transform;
        aiWay.target = track.transform;

        // The level: START/Font_GO over the line, the grid behind it, the start fire.
        Level level = Obj("Level0", track.transform).AddComponent<Level>();
        GameObject start = Obj("START", level.transform);
        // START hangs 5 units over the line at waypoint 0, with Font_GO under it.
        start.transform.position = Waypoint(0) + Vector3.up * 5;
        GameObject fontGo = Obj("Font_GO", start.transform);
        GameObject grid = Obj("StartPoint", level.transform);
        for (int k = 0; k < 8; k++)
        {
            // Two cars per row. k/2 gives the row, 0 to 3, which is set back 4, 12, 20 or 28 units
            // of arc; dividing by Radius turns that into an angle, negative so the slot lies
            // before the line. Even k take the inner lane at 69, odd k the outer lane at 75. For k
            // = 7: phi = -28/72 ≈ -0.389 rad and r = 75, so the position is about (-28.4, 0,
            // -69.4).
            float phi = -(4 + 8 * (k / 2)) / Radius, r = k % 2 == 0 ? Radius - 3 : Radius + 3;
            Transform s = Obj(k.ToString(), grid.transform).transform;
            s.position = new Vector3(r * Mathf.Sin(phi), 0, -r * Mathf.Cos(phi));
            // A yaw of 90 - phi degrees points each slot along the track. At phi = 0 it faces +x,
            // the direction of travel at the line.
            s.rotation = Quaternion.Euler(0, 90 - phi * Mathf.Rad2Deg, 0);
        }
        level.Go = fontGo;
        level.fireStartPos = Obj("Fire", level.transform);
        level.fireStartPos.transform.position = Waypoint(0);
        // The player starts from slot 7, the outer place of the last row.
        level.playerSpawnPoint = grid.transform.Find("7");

        // The start camera and its 3, 2, 1 countdown objects are templates, and csa.Go is the same
        // Font_GO the level shows.
        CameraStartAni csa = Obj("CameraStartAni", templates.transform).AddComponent<CameraStartAni>();
        csa.camera = Obj("camera", csa.transform).AddComponent<Camera>();
        csa.fonts = new[] { Obj("3", csa.transform), Obj("2", csa.transform), Obj("1", csa.transform) };
        csa.Go = fontGo;

        GamePlay gamePlay = Obj("GamePlay", null).AddComponent<GamePlay>();
        gamePlay.guideScene = guide;
        // One level, which is also the current one, and one AI path.
        gamePlay.levels = new[] { level };
        gamePlay.currentLevel = level;
        gamePlay.rankWay = rankWay;
        gamePlay.aiways = new[] { aiWay };
        gamePlay.csa = csa;
        // The signs put over the start line: "LAP 2", "LAP 3" and "FINISH".
        gamePlay.prefabsLAP2 = Obj("LAP2", templates.transform);
        gamePlay.prefabsLAP3 = Obj("LAP3", templates.transform);
        gamePlay.prefabsFINISH = Obj("FINISH", templates.transform);
        gamePlay.cls = Obj("CameraLookScene", null).AddComponent<CameraLookScene>();
        gamePlay.cls.cameraTran = Obj("LookCamera", gamePlay.cls.transform, typeof(Camera)).transform;
        // The look camera stands 30 units up and 58 beyond the circle's edge on the start-line
        // side (z of -130 against -72).
        gamePlay.cls.cameraTran.position = new Vector3(0, 30, -130);
        Obj("PoolManager", null, typeof(PoolManager));
        RCC_Camera rcc = Obj("RCC_Camera", null).AddComponent<RCC_Camera>();
        rcc.cam = Obj("cam", rcc.transform, typeof(Camera), typeof(RadialBlurEffect2)).GetComponent<Camera>();
        InputSystem input = Obj("InputSystem", null).AddComponent<InputSystem>();

        Transform canvas = UI("Canvas", null, typeof(CanvasScaler)).transform;
        BuildHud(canvas, templates.transform, track.transform);
        GameView gameView = BuildDriving(canvas);
        // The input system takes the parents of the arrow and tilt buttons, the aControll and
        // gControll groups, so BuildDriving has to run before these lines.
        input.aControll = gameView.btnSteerLeft.transform.parent.gameObject;
        input.gControll = gameView.btnBrakeG.transform.parent.gameObject;
        BuildPause(canvas);
        BuildResults(canvas, templates.transform);
        BuildGuide(canvas);
        UIStart uiStart = UI("UIStart", canvas).AddComponent<UIStart>();
        // UIStart is filled from its own transform.
        SceneFields.Fill(uiStart, uiStart.transform);
    }

    static void BuildHud(Transform canvas, Transform templates, Transform track)
    {
        // The HUD panel is left active, unlike the pause, results and guide panels.
        GameInfoView hud = Panel<GameInfoView>("GameInfoView", canvas, out Transform ui);
        // DestroySomeThing removes the elimination timer's group.
        GameObject next = UI("NextElimination", ui);
        hud.txtNexteltminationTime = Txt("txtNexteltminationTime", next.transform);
        Txt("txtNexteltmination", next.transform, "Remain");
        // The elimination group starts hidden.
        next.SetActive(false);
        hud.FullAAni = UI("FullAAni", ui, typeof(Image), typeof(ColorAAni)).GetComponent<ColorAAni>();
        RankAni badge = UI("RankAni", templates, typeof(Image)).AddComponent<RankAni>();
        badge.rankSprites = Sprs("rank", 8);
        hud.rankAni = badge;
        MiniMap map = UI("MiniMap", ui, typeof(Image)).AddComponent<MiniMap>();
        map.maps = Sprs("map", 3);
        // One fs value per map sprite, all 0.5, and f is 0.5 as well.
        map.fs = new[] { 0.5f, 0.5f, 0.5f };
        map.f = 0.5f;
        // The minimap takes the track, the circle's centre, as its centre.
        map.Centre = track;
        SceneFields.Fill(hud, ui);
        // imgNixing and the three star texts are not built here, so hiding them has to come after
        // SceneFields.Fill.
        hud.imgNixing.gameObject.SetActive(false);
        foreach (Text star in new[] { hud.txtOneStar, hud.txtTwoStar, hud.txtThreeStar }) star.gameObject.SetActive(false);
    }

    static GameView BuildDriving(Transform canvas)
    {
        GameView view = Panel<GameView>("GameView", canvas, out Transform ui);
        Transform tilt = UI("gControll", ui).transform, arrows = UI("aControll", ui).transform;
        view.btnBrakeG = Btn("btnBrakeG", tilt);
        view.btnFullG = Btn("btnFullG", tilt);
        foreach (string n in new[] { "btnSteerLeft", "btnSteerRight", "btnBrakeA1", "btnBrakeA2", "btnFullA1", "btnFullA2" }) Set(view, n, Btn(n, arrows));
        List<ColorAAni> glows = new List<ColorAAni>();
        // A ColorAAni glow goes on each of the three accelerate buttons: one in the tilt group and
        // two in the arrow group.
        foreach (Button b in new[] { view.btnFullG, view.btnFullA1, view.btnFullA2 }) glows.Add(b.gameObject.AddComponent<ColorAAni>());
        view.fullanis = glows.ToArray();
        SceneFields.Fill(view, ui);
        return view;
    }

    static void BuildPause(Transform canvas)
    {
        PauseView pause = Panel<PauseView>("PauseView", canvas, out Transform ui);
        pause.imgPause = Img("imgPause", ui);
        pause.imgNos = Img("imgNos", ui);
        // The nitro offer: its message, the watch-ad button, "CANCEL" and the nitro slots it hides.
        Transform offer = pause.imgNos.transform;
        Txt("Text", offer, "PLS ADD THE SUPER NOS");
        pause.btnGetFreeNos = Btn("btnGetFreeNos", offer);
        pause.btnNosResume = Btn("btnNosResume", offer, "CANCEL");
        // The slot objects btnNos0 to btnNos2 go into the fields btnNos1 to btnNos3.
        pause.btnNos1 = UI("btnNos0", offer).AddComponent<GoodMono>();
        pause.btnNos2 = UI("btnNos1", offer).AddComponent<GoodMono>();
        pause.btnNos3 = UI("btnNos2", offer).AddComponent<GoodMono>();
        // Set puts each of the nine buttons into the PauseView field named like the object.
        foreach (string n in new[] { "btnResume", "btnMenu", "btnRestart", "btnGray", "btnArrow", "btnLastCamera", "btnNextCamera", "btnGetFreeCoins", "btnGetFreeNosP" }) Set(pause, n, Btn(n, pause.imgPause.transform));
        pause.txtCamera = Txt("txtCamera", pause.imgPause.transform);
        // The English labels that ShowPanel puts into Chinese.
        foreach (string label in new[] { "VOLUME", "MUSIC" }) Txt("Text", pause.imgPause.transform, label);
        Txt("Text (1)", pause.imgPause.transform, "CAMERA");
        pause.musicSlider = UI("musicSlider", pause.imgPause.transform).AddComponent<Slider>();
        pause.soundSlider = UI("soundSlider", pause.imgPause.transform).AddComponent<Slider>();
        // The loading cover and the pause animation start inactive.
        pause.Load = Off(UI("Load", ui));
        pause.pauseAni = Off(UI("pauseAni", ui)).AddComponent<PauseAni>();
        SceneFields.Fill(pause, ui);
        // The panel is hidden only after SceneFields.Fill has run, as in BuildResults.
        ui.gameObject.SetActive(false);
    }

    static void BuildResults(Transform canvas, Transform templates)
    {
        OverView over = Panel<OverView>("OverView", canvas, out Transform ui);
        over.Prize = UI("Prize", ui);
        // Four reward rows, each with its prize text and label: first pass, stars, new record and
        // total.
        Transform first = UI("FirstPassRow", over.Prize.transform).transform, star = UI("StarRow", over.Prize.transform).transform;
        Transform record = UI("RecordRow", over.Prize.transform).transform, total = UI("TotalRow", over.Prize.transform).transform;
        over.txtFirstPassPrize = Txt("txtFirstPassPrize", first);
        Txt("FirstPass", first, "First Pass");
        over.txtStarPrize = Txt("txtStarPrize", star);
        over.txtForStar = Txt("txtForStar", star);
        over.txtRecondPrize = Txt("txtRecondPrize", record);
        Txt("Recond", record, "New Recond");
        over.txtAllRecond = Txt("txtAllRecond", total);
        Txt("txtRecond", total, "Result");
        over.bottom = UI("bottom", ui).GetComponent<RectTransform>();
        // The labels sit on the buttons themselves: Awake relabels them while the panel is hidden.
        over.btnContinue = Btn("btnContinue", over.bottom);
        over.btnContinue.gameObject.AddComponent<Text>();
        over.btnRunAgain = Btn("btnRunAgain", over.bottom);
        over.btnRunAgain.gameObject.AddComponent<Text>();
        // The previous best time and the difference show together, only when there is a best.
        over.txtRecord = Txt("txtRecord", ui, "Best");
        over.txtBestTime = Txt("txtBestTime", over.txtRecord.transform);
        over.txttime = Txt("txttime", over.txtRecord.transform);
        over.imgSettlement = Img("imgSettlement", ui);
        over.imgRank = Img("imgRank", over.imgSettlement.transform);
        over.imgRank.gameObject.AddComponent<SettleAni>().img = over.imgRank;
        over.stars = new[] { Img("star0", over.imgSettlement.transform), Img("star1", over.imgSettlement.transform), Img("star2", over.imgSettlement.transform) };
        over.CarsInfoOverPos = UI("CarsInfoOverPos", over.imgSettlement.transform).GetComponent<RectTransform>();
        // The rank rows get a 900 by 50 area, and the lap rows below get 600 by 40.
        over.CarsInfoOverPos.sizeDelta = new Vector2(900, 50);
        over.overLapInfoPos = UI("overLapInfoPos", over.imgSettlement.transform).GetComponent<RectTransform>();
        over.overLapInfoPos.sizeDelta = new Vector2(600, 40);
        OverRankInfo row = UI("CarsInfoOver", templates, typeof(Image)).AddComponent<OverRankInfo>();
        row.img = row.GetComponent<Image>();
        row.sp = Sprs("rate", 6);
        over.CarsInfoOver = row;
        over.overLapInfo = UI("overLapInfo", templates).AddComponent<OverLapInfo>();
        over.imgWinOrLose = Img("imgWinOrLose", ui);
        over.settleAni = UI("settleAni", over.imgWinOrLose.transform).AddComponent<SettleAni>();
        over.moveAni = UI("moveAni", over.imgWinOrLose.transform).AddComponent<MoveAni>();
        // Four result sprites and three badge sprites.
        over.successorfail = Sprs("result", 4);
        over.ranksprites = Sprs("badge", 3);
        // The same message window layout as the Garage menu, built by GarageScene.Messages.
        over.messageWindow = GarageScene.Messages(over.transform);
        SceneFields.Fill(over, ui);
        ui.gameObject.SetActive(false);
    }

    /// <summary>
    /// Every part of the guide starts hidden, and unlike the other panels it gets no field filling.
    /// </summary>
    static void BuildGuide(Transform canvas)
    {
        GuideView guide = Panel<GuideView>("GuideView", canvas, out Transform ui);
        guide.imgSelectControll = Img("imgSelectControll", ui);
        guide.btnG = Btn("btnG", guide.imgSelectControll.transform);
        guide.btnA = Btn("btnA", guide.imgSelectControll.transform);
        guide.imgSelectControll.gameObject.SetActive(false);
        GameObject hint = UI("imgDes", ui);
        guide.txtDes = Txt("txtDes", hint.transform);
        hint.SetActive(false);
        guide.imgHandLeft = Img("imgHandLeft", ui);
        guide.imgHandLeft.gameObject.SetActive(false);
        guide.imgHandRight = Img("imgHandRight", ui);
        guide.imgHandRight.gameObject.SetActive(false);
        ui.gameObject.SetActive(false);
    }
}
