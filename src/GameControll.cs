/*
 * Runs one race of the player against AI cars. CreateControl picks a game-mode controller;
 * GameStart spawns the cars, InitPlayer copies the player's upgraded stats, LoadMaps wires the UI,
 * input and camera, and GameRacing releases every car. The calls must come in that order, since
 * each later step reads the cars and controllers that GameStart creates. During the race,
 * LateUpdate recomputes distances and ranks, which drives the rank and lap UI, voice lines, lap
 * banners and finally GameOver; GameOver builds the results through Settlement and shows them
 * after a delay. The two UseFullInGame overloads share nitro state with PlayerUseFull: they start
 * a boost and set flags, and PlayerUseFull drains fuel or the NOS timer each frame and restores
 * the car's stats once no boost is left.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public class GameControll
{
    /// <summary>
    /// Set by GameOver and used as its re-entry guard; it also stops LateUpdate from ranking
    /// further.
    /// </summary>
    public bool over;
    public bool start;
    #region GamePlay
    /// <summary>
    /// Stays true while either boost mode (usefulltime or usenostime) is running, and blocks the
    /// big boost from starting on top of another boost.
    /// </summary>
    public bool useFull; //是否使用氮气
    /// <summary>
    /// Stays 0 here; CalculateStar is empty in this class. GameOver only grants an award and
    /// unlocks the next map when a mode's override sets it above 0.
    /// </summary>
    public int star;

    /// <summary>
    /// Adds up the seconds of the current boost and goes back to 0 when the boost ends.
    /// </summary>
    public float useFullTime; //氮气燃烧总时间
    /// <summary>
    /// Counts big boosts within the current lap. It is stored in LapdateArgs and reset when the lap
    /// changes.
    /// </summary>
    public int useNosNum; //氮气使用次数
    public int collisionNum; //碰撞次数
    /// <summary>
    /// Per-lap time; it is written into LapdateArgs and reset to 0 on each lap change.
    /// </summary>
    public float time;
    #endregion

    /// <summary>
    /// Small-boost mode flag: fuel (fullTime) drains while it is set.
    /// </summary>
    public bool usefulltime;
    /// <summary>
    /// Big-boost mode flag: the 8-second nosTime countdown runs while it is set.
    /// </summary>
    public bool usenostime;
    /// <summary>
    /// Fuel gauge, kept in the range 0 to initialFuel by AddFull and the drift refill; the UI fill
    /// is fullTime / initialFuel.
    /// </summary>
    public float fullTime; //没圈总的氮气燃烧时间
    public float nosTime;
    /// <summary>
    /// 0 means no boost, 1 the small boost and 2 the big boost. It is also the fuel drain per
    /// second and the camera shake multiplier, and the small boost may only start while it is 0.
    /// </summary>
    public int decliningrate; //衰减率
    /// <summary>
    /// FOV target that PlayerUseFull eases toward during a boost: 75 for the small boost and 90 for
    /// the big one.
    /// </summary>
    public float cameraMaxFov;
    public bool isForward;

    #region ShowTime
    public int minute;
    public int second;
    /// <summary>
    /// Holds the fraction of the current second (0 to below 1) as seconds, not milliseconds;
    /// CalculateAndUpdateTime carries it into second.
    /// </summary>
    public float millisecond;
    public string timeSeparator = ":";
    public string twoDigits = "00";
    public string threeDigits = "000";
    /// <summary>
    /// Total race time in seconds, filled in by GameOver from minute, second and millisecond.
    /// </summary>
    public float alltime;
    #endregion

    /// <summary>
    /// Last rank that was shown. GameStart sets it to the car count (last place), so the first real
    /// rank counts as a change.
    /// </summary>
    protected int rankTemp;
    /// <summary>
    /// Last lap seen for the player; a difference from playerAICarControll.lap closes a lap.
    /// </summary>
    protected int lapTemp;
    /// <summary>
    /// Chances in percent that AiNos lets an AI car boost: 35, or 70 on exam maps.
    /// </summary>
    private float probability0;
    private float probability1;
    private float probability2;

    public RCC_CarControllerV3 playerCarControll;
    public RCC_AICarController playerAICarControll;
    public RCC_AIWaypointsContainer PlayerAiWay;
    /// <summary>
    /// All cars, with the player's entry added last; Settlement reads its ranks and times.
    /// </summary>
    public List<RCC_AICarController> cars; //所有AI赛车车控制脚本
    /// <summary>
    /// Cars that take part in ranking, the follow-target search and AiNos.
    /// </summary>
    public List<RCC_AICarController> activeCars; //正在进行比赛的车辆
    public List<LapdateArgs> lapdates;

    /// <summary>
    /// Radial blur on the race camera, enabled when a boost starts (if blur is on in the settings)
    /// and disabled when it ends.
    /// </summary>
    public RadialBlurEffect2 fbp;

    public int currentMapid;
    /// <summary>
    /// Time of the last rank voice line, so rank voices play at most once every 3 seconds.
    /// </summary>
    private float lastPlayAudioTime;
    protected string[] rank_UpMusicName = new string[] { "voice/voice_yeah", "voice/voice_wow" };
    protected string[] rank_DownMusicName = new string[] { "voice/voice_hey", "voice/voice_ola", "voice/voice_uoh" };
    protected string[] small_NosMusicName = new string[] { "voice/voice_yaho", "voice/perfect" };
    protected string[] big_NosMusicName = new string[] { "voice/voice_yaho", "voice/voice_yahaho", "voice/gogogo" };
    /// <summary>
    /// Mirrors whether the follow-target marker is active, so SetActive is only called when the
    /// state flips.
    /// </summary>
    private bool uifollowtarget = true;

    /// <summary>
    /// Ensures the single-lap fire effect is switched on only once.
    /// </summary>
    private bool fireactive;

    /// <summary>
    /// One-shot flags for the lap banners: each banner is spawned at most once per race.
    /// </summary>
    private bool createdLap2;
    private bool createdLap3;
    private bool createdFinish;
    public float txtUpdateTimer;
    /// <summary>
    /// Grows from 0 to 1 over half a second of boosting, so the camera shake fades in; it is reset
    /// when the boost ends.
    /// </summary>
    private float shakeRamp;
    /// <summary>
    /// Seconds spent facing more than 130 degrees away from the track direction; CheckDir raises
    /// the wrong-way warning after 2 seconds.
    /// </summary>
    private float checkDirTime;
    private bool wrongWay;
    /// <summary>
    /// Seconds the wrong-way warning has been shown; after 2 seconds the car is reset.
    /// </summary>
    private float wrongWayTimer;
    private Vector3 shakeAngles = Vector3.zero;
    private string s = "0.0";

    /// <summary>
    /// Reads the current map and level, so MapManager and GamePlay must already hold them when a
    /// controller is created.
    /// </summary>
    public GameControll()
    {
        over = false;
        currentMapid = MapManager.Instance.currentMap.Id;
        isForward = GamePlay.Instance.currentLevel.isForward;

        lapdates = new List<LapdateArgs>();
        star = 0;
        minute = 0;
        second = 0;
        millisecond = 0;
        alltime = 0;
        lapTemp = 0;
        collisionNum = 0;
        useNosNum = 0;
        time = 0;
        txtUpdateTimer = 0;
        usefulltime = false;
        usenostime = false;
        
        int multiplier = 1;
        // Exam maps double each AI boost chance, for example 35 * 2 = 70 percent.
        if (MapManager.Instance.currentMap.isexam)
        {
            multiplier = 2;
        }
        probability0 = 35 * multiplier;
        probability1 = 35 * multiplier;
        probability2 = 35 * multiplier;
    }

    /// <summary>
    /// Returns GC_Guide for the guide scene, otherwise the controller that matches the mode. Any
    /// other mode yields null, so callers get no controller.
    /// </summary>
    public static GameControll CreateControl(bool guideScene, GameMode gm)
    {
        if(guideScene)
        {
            return new GC_Guide();
        }
        // The guide panel is only needed in the guide scene, so it is turned off for normal races.
        PanelBase<GuideView>.Instance.enabled = false;
        switch (gm)
        {
            case GameMode.Classics:
                return new GC_Classics();
            case GameMode.LimitTime:
                return new GC_LimitTime();
            case GameMode.WeedOut:
                return new GC_WeedOut();
            case GameMode.Exam:
                return new GC_Exam();
        }
        return null;
    }

    public virtual void GameStart(RCC_AIWaypointsContainer[] points, Transform[] aiSpawnPoint)
    {
        // Also counts this race in the player's play total before any car is spawned.
        PoolManager.Instance.InitAllPool();
        PlayerManager.Instance.PlayNum++;
        PlayerAiWay = points[0];
        cars = new List<RCC_AICarController>();
        activeCars = new List<RCC_AICarController>();
        List<RCC_AICarController> aiCars = new List<RCC_AICarController>();
        List<string> names = new List<string>();
        names.Add("佩特");
        names.Add("拉里萨");
        names.Add("莉拉");
        names.Add("卢恰纳");
        names.Add("圣利");
        names.Add("雷娜塔");
        names.Add("拉斐拉");
        names.Add("宝拉");
        names.Add("奈拉");
        names.Add("马里亚纳");
        names.Add("马里阿");
        names.Add("路易莎");
        names.Add("马塞拉");
        names.Add("弗拉维亚");
        names.Add("格拉齐尔");
        names.Add("丹妮拉");
        names.Add("卡米拉");
        names.Add("比安卡");
        names.Add("安德烈");
        names.Add("朱丽亚");
        names.Add("库尔卡尼");
        names.Add("帕特尔");
        names.Add("帕蒂尔");
        names.Add("帕瓦尔");
        names.Add("帕雷克");
        names.Add("索尼");
        names.Add("丹部");
        names.Add("拿撒勒");
        names.Add("森");
        names.Add("萨克萨那");

        // Random names are removed until exactly one name per AI car is left, so names[i] lines up
        // with aiCars[i].
        while (names.Count > MapManager.Instance.currentMap.aiCars.Length)
        {
            names.RemoveAt(Random.Range(0, names.Count));
        }

        for (int i = 0; i < MapManager.Instance.currentMap.aiCars.Length; i++)
        {
            // Each AI car spawns at the spawn point with the same index, so the level needs at
            // least as many spawn points as the map has AI cars.
            RCC_AICarController car = GameObject.Instantiate(GameContext.gameContext.GetAICarByName(
                MapManager.Instance.currentMap.aiCars[i].carname),
                aiSpawnPoint[i].position, aiSpawnPoint[i].rotation).GetComponent<RCC_AICarController>();
            // Each AI car picks a random route. The player always uses points[0].
            car.waypointsContainer = points[Random.Range(0, points.Length)];
            // Random.Range with ints returns 0 to 9, so values 3 to 9 enable raycasting: 7 cars in
            // 10 on average.
            car.isRaycast = Random.Range(0, 10) > 2;
            AiCar ai = MapManager.Instance.currentMap.aiCars[i];
            car.SetAiInfo(names[i], GetDisplayName(ai.carname), ai.cl, ai.maxspeed, ai.acc);
            aiCars.Add(car);
        }
        // The player always starts at spawn point index 7 of the level, which it shares with the
        // AI spawn list.
        GamePlay.Instance.currentLevel.playerSpawnPoint = GamePlay.Instance.currentLevel.aiSpawnPoint[7];

       GameObject go = GameObject.Instantiate(GameContext.gameContext.prefabs[
           CarManager.Instance.currentCar.ID].gameObject, GamePlay.Instance.currentLevel.playerSpawnPoint.position,
          GamePlay.Instance.currentLevel.playerSpawnPoint.rotation);
        playerCarControll = go.GetComponent<RCC_CarControllerV3>();
        playerAICarControll = go.GetComponent<RCC_AICarController>();
        // lapTemp starts at the same lap as the player, so no lap change is seen before the first
        // real crossing.
        playerAICarControll.lap = GamePlay.Instance.currentLevel.startLap;
        lapTemp = GamePlay.Instance.currentLevel.startLap;
        playerAICarControll.SetAiInfo("你", GetDisplayName(CarManager.Instance.currentCar.carname), CarManager.Instance.currentCar.carRate, CarManager.Instance.currentCar.CurrentMaxSpeed, CarManager.Instance.currentCar.CurrentAcc);
        go.GetComponent<PlayShare>().SetCubeMap(GamePlay.Instance.cm);


        playerAICarControll.waypointsContainer = points[0];
        playerAICarControll.currentRankWaypoint = GamePlay.Instance.currentLevel.currentRankWayPoint;
        // Every route container aims at the player's transform.
        for (int i = 0; i < points.Length; i++)
        {
            points[i].target = playerAICarControll.transform;
        }
        cars = aiCars;
        // AI drivers are frozen until GameRacing enables them again.
        for (int i = 0; i < cars.Count; i++)
        {
            cars[i].carController.enabled = false;
        }
        // The player is added after the AI cars, so cars[cars.Count - 2] is the last AI car
        // spawned.
        cars.Add(playerAICarControll);
        playerCarControll.enabled = false;
        playerCarControll.rigid.isKinematic = false;
        fbp = RCC_Camera.Instance.cam.GetComponent<RadialBlurEffect2>();

        for (int i = 0; i < cars.Count; i++)
        {
            activeCars.Add(cars[i]);
            // Every car, the player included, gets the same start lap, rank and rank waypoint, so
            // ranks start level.
            cars[i].SetRankWayPoint(GamePlay.Instance.rankWay, GamePlay.Instance.currentLevel.isForward, GamePlay.Instance.currentLevel.startLap, 
                GamePlay.Instance.currentLevel.startRank, GamePlay.Instance.currentLevel.startRank, 
                           GamePlay.Instance.currentLevel.currentRankWayPoint);
        }
        rankTemp = activeCars.Count;
        PanelBase<GameInfoView>.Instance.uifollowTarget.SetPlayer(playerCarControll.transform, RCC_Camera.Instance.cam);
        // A follow target only makes sense when there is at least one rival.
        if (activeCars.Count > 1)
        {
            PanelBase<GameInfoView>.Instance.uifollowTarget.SetTarget(cars[cars.Count - 2]);
            PanelBase<GameInfoView>.Instance.uifollowTarget.gameObject.SetActive(true);
        }
        else
        {
            PanelBase<GameInfoView>.Instance.uifollowTarget.gameObject.SetActive(false);
        }
    }
    public void InitPlayer()
    {
        start = false;
        useFull = false;
        decliningrate = 0;
        // The initial values are set first and then copied into the live values, because
        // PlayerUseFull restores the live values from these initial ones after each boost.
        playerCarControll.initialBrakeTorque = CarManager.Instance.currentCar.CurrentBrake; //设置初始刹车扭矩
        playerCarControll.initialFuel = CarManager.Instance.currentCar.CurrentFuel;
        playerCarControll.initialEngineTorque = CarManager.Instance.currentCar.CurrentAcc;
        playerCarControll.initialMaxSpeed = CarManager.Instance.currentCar.CurrentMaxSpeed;
        playerCarControll.initialMaxEngingeRPM = playerCarControll.maxEngineRPM;
        playerCarControll.brakeTorque = playerCarControll.initialBrakeTorque;
        playerCarControll.engineTorque = playerCarControll.initialEngineTorque;
        playerCarControll.maxspeed = playerCarControll.initialMaxSpeed;
        playerCarControll.gasInput = 1;
        // The race starts with a full fuel gauge.
        fullTime = playerCarControll.initialFuel;
        // The gauge glow starts on, because the full tank is above the 1-unit minimum that the
        // small boost needs.
        imgfullGLactive = true;
        PanelBase<GameView>.Instance.ShowOrHideColorAAni(imgfullGLactive);
    }
    /// <summary>
    /// Needs GameStart and InitPlayer first: it reads cars, the player controller and initialFuel
    /// for the fuel fill.
    /// </summary>
    public virtual void LoadMaps()
    {
        PanelBase<PauseView>.Instance.SetController();
        PanelBase<PauseView>.Instance.SetCamera();
        PanelBase<PauseView>.Instance.Init();
        PanelBase<GameInfoView>.Instance.txtNos.text = "X" + PlayerManager.Instance.Nos;
        PanelBase<GameInfoView>.Instance.Show(1, cars.Count, MapManager.Instance.currentMap.lap);
        InputSystem.Instance.carController = playerCarControll;
        RCC_Camera.Instance.playerCar = playerCarControll.transform;
        RCC_Camera.Instance.GetPlayerCar();
        RCC_Camera.Instance.InitCameraType(SetManager.Instance.CameraType);
        PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = GameMgr.Instance.gameControll.fullTime / playerCarControll.initialFuel;
        PanelBase<GameView>.Instance.InitInGameScene();
        // Frees assets left over from loading before the race begins.
        Resources.UnloadUnusedAssets();
    }
    public virtual void GameRacing()
    {
        RCC_Camera.Instance.cam.enabled = true;
        // The loop also enables the player's AI controller, because the player is in cars; it is
        // turned off again right after so the player drives by input.
        for (int i = 0; i < cars.Count; i++)
        {
            cars[i].enabled = true;
            cars[i].carController.enabled = true;
            cars[i].starttime = true;
        }
        playerAICarControll.enabled = false;
        playerCarControll.rigid.isKinematic = false;
        PanelBase<GameInfoView>.Instance.Show();
        PanelBase<GameView>.Instance.ShowPanel();
        PanelBase<GameInfoView>.Instance.txtRank.text = playerAICarControll.rank.ToString();
    }
    /// <summary>
    /// Can be reached from inside CalcuCarsDisAndRank, and calls it again itself. The nested call
    /// sees lapTemp already updated, so it does not end the race a second time.
    /// </summary>
    public virtual void GameOver()
    {
        if(over)
            return;
        start = false;
        float bestTime = MapManager.Instance.currentMap.BestTime;
        bool hasbest = !(bestTime == 0);
        // For example 1 minute, 23 seconds and 0.45 gives 60 + 23 + 0.45 = 83.45 seconds.
        alltime = minute * 60;
        alltime += second;
        alltime += millisecond;
        // A final ranking pass so that CalculateStar and Settlement use the finishing order.
        CalcuCarsDisAndRank();
        CalculateStar(playerAICarControll.rank);
        // The AI takes the player's car over and continues from the next rank waypoint, so the car
        // keeps driving behind the results screen.
        playerCarControll.AIController = true;
        playerAICarControll.enabled = true;
        playerAICarControll.nextWaypoint = playerAICarControll.nextRankWaypoint;
        PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(false);
        PanelBase<GameView>.Instance.Hide();
        InputSystem.Instance.enabled = false;
        GamePlay.Instance.enabled = false;
        OverArgs oa = Settlement();

        // The difference from the best time is passed on even when no best time exists (bestTime
        // 0); hasbest tells the two cases apart.
        oa.SetInfo(hasbest,bestTime,alltime - bestTime ,MapManager.Instance.currentMap.first_price,
            MapManager.Instance.currentMap.record);
        if (oa.star > 0)
        {
            // The award is chosen by star count: 1 star gives award[0], 3 stars give award[2].
            oa.passAward = MapManager.Instance.currentMap.award[oa.star - 1];
            MapManager.Instance.UnLockedNextEpisodeOrNextMap();
        }
        // GameControll is not a MonoBehaviour, so the coroutine runs on the OverView panel.
        PanelBase<OverView>.Instance.StartCoroutine(ShowOverPanel(oa));
        over = true;
    }

    /// <summary>
    /// Does nothing once the race is over; until then it re-ranks the cars and checks driving
    /// direction on each call.
    /// </summary>
    public virtual void LateUpdate()
    {
        if(!over)
        {
            CalcuCarsDisAndRank();
            CheckDir();
        }
    }

    /// <summary>
    /// Adds fuel and caps it at initialFuel. For example, with a capacity of 10, a fuel level of 8
    /// and ft = 5, the level becomes 13 and is capped to 10, a fill of 1.
    /// </summary>
    public void AddFull(int ft)
    {
        fullTime += ft;
        if (fullTime > playerCarControll.initialFuel)
        {
            fullTime = playerCarControll.initialFuel;
        }
        PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime / playerCarControll.initialFuel;
    }

    public void CalcuCarsDisAndRank()
    {
        // Every distance is computed before any rank, so each rank comparison uses distances from
        // the same pass. Reverse-direction levels use the Back variants.
        if (isForward)
        {
            for (int i = 0; i < activeCars.Count; i++)
            {
                activeCars[i].CalculateForwardDis();
            }
            for (int i = 0; i < activeCars.Count; i++)
            {
                activeCars[i].CalculateRankForward(activeCars);
            }
        }
        else
        {
            for (int i = 0; i < activeCars.Count; i++)
            {
                activeCars[i].CalculateBackDis();
            }
            for (int i = 0; i < activeCars.Count; i++)
            {
                activeCars[i].CalculateRankBack(activeCars);
            }
        }
        UpdateRankAndLapView();
        RankChangeGetFrontOne();
    }

    private void UpdateRankAndLapView()
    {
        #region RANK
        if (rankTemp != playerAICarControll.rank)
        {
            // Voice lines play at most once every 3 seconds, and then only with a 7-in-10 chance,
            // but the rank text is updated on every change.
            if (Time.time - lastPlayAudioTime > 3)
            {
                lastPlayAudioTime = Time.time;
                if (Random.Range(0, 10) > 2)
                {
                    // A lower rank number means the player moved up.
                    if (playerAICarControll.rank < rankTemp)
                    {
                        SoundManager.Instance.PlayAudioUninterrupted(rank_UpMusicName[Random.Range(0, rank_UpMusicName.Length)], true);
                    }
                    else
                    {
                        SoundManager.Instance.PlayAudioUninterrupted(rank_DownMusicName[Random.Range(0, rank_DownMusicName.Length)], true);
                    }
                }
            }
            rankTemp = playerAICarControll.rank;

            PanelBase<GameInfoView>.Instance.txtRank.text = rankTemp.ToString();
            PanelBase<GameInfoView>.Instance.ShowRankChange(rankTemp);
        }
        #endregion
        #region LAP
        if (lapTemp != playerAICarControll.lap)
        {
            // The finished lap is recorded with its per-lap stats before the counters reset. Going
            // from lap 0 to lap 1 records lap 1 and shows 2 as the current lap.
            LapdateArgs la = new LapdateArgs(lapTemp + 1, time, useNosNum, collisionNum);
            lapTemp = playerAICarControll.lap;

            // A lap value of 0 returns here, skipping the counter reset and the banner logic below
            // for this call.
            if (lapTemp == 0)
            {
                return;
            }
            collisionNum = 0;
            useNosNum = 0;
            time = 0;

            lapdates.Add(la);
            PanelBase<GameInfoView>.Instance.txtLap.text = (lapTemp + 1).ToString();
            // On a 3-lap map, reaching lap 3 means the third lap is done, so the race ends.
            if (lapTemp >= MapManager.Instance.currentMap.lap)
            {
                GameOver();
            }
        }
        #endregion

        #region 燃烧特效
        // Banners appear when the player's next rank waypoint is the level's showEndPos: LAP2
        // during lap 0, LAP3 during lap 1 on 3-lap maps, and FINISH during the last lap. Each one
        // is guarded by its flag.
        if (MapManager.Instance.currentMap.lap == 1)
        {
            if (!fireactive)
            {
                // Both directions use the same test; on single-lap maps this turns on the fire
                // effect once.
                if (isForward)
                {
                    if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                    {
                        if (!fireactive)
                        {
                            fireactive = true;
                            GamePlay.Instance.currentLevel.fireStartPos.SetActive(true);
                        }
                    }

                }
                else
                {
                    if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos) //目标位置与玩家位置接近进行特效显示
                    {
                        if (!fireactive)
                        {
                            fireactive = true;
                            GamePlay.Instance.currentLevel.fireStartPos.SetActive(true);
                        }
                    }
                }
            }

            if (!createdFinish)
            {
                if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                {
                    createdFinish = true;
                    GamePlay.Instance.CreateObjInGO(GamePlay.Instance.prefabsFINISH);
                }
            }
        }
        else if (MapManager.Instance.currentMap.lap == 2)
        {
            if (playerAICarControll.lap == 0)
            {
                if (!createdLap2)
                {
                    if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                    {
                        createdLap2 = true;
                        GamePlay.Instance.CreateObjInGO(GamePlay.Instance.prefabsLAP2);
                    }
                }
            }
            else
            {
                if (playerAICarControll.lap == 1)
                {
                    if (!createdFinish)
                    {
                        if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                        {
                            createdFinish = true;
                            GamePlay.Instance.CreateObjInGO(GamePlay.Instance.prefabsFINISH);
                        }
                    }
                }
            }
        }
        else if (MapManager.Instance.currentMap.lap == 3)
        {
            if (playerAICarControll.lap == 0)
            {
                if (!createdLap2)
                {
                    if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                    {
                        createdLap2 = true;
                        GamePlay.Instance.CreateObjInGO(GamePlay.Instance.prefabsLAP2);
                    }
                }
            }
            else if (playerAICarControll.lap == 1)
            {
                if (!createdLap3)
                {
                    if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                    {
                        createdLap3 = true;
                        GamePlay.Instance.CreateObjInGO(GamePlay.Instance.prefabsLAP3);
                    }
                }
            }
            else
            {
                if (playerAICarControll.lap == 2)
                {
                    if (!createdFinish)
                    {
                        if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                        {
                            createdFinish = true;
                            GamePlay.Instance.CreateObjInGO(GamePlay.Instance.prefabsFINISH);
                        }
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Hides the follow marker while the player leads. Otherwise it points the marker at the car
    /// ranked one place ahead; if no car has that rank, the target stays as it was.
    /// </summary>
    private void RankChangeGetFrontOne()
    {
        if (playerAICarControll.rank == 1)
        {
            if (uifollowtarget)
            {
                PanelBase<GameInfoView>.Instance.uifollowTarget.gameObject.SetActive(false);
                uifollowtarget = false;
            }
        }
        else
        {
            if (!uifollowtarget)
            {
                PanelBase<GameInfoView>.Instance.uifollowTarget.gameObject.SetActive(true);
                uifollowtarget = true;
            }
            for (int i = 0; i < activeCars.Count; i++)
            {
                if (activeCars[i].rank == playerAICarControll.rank - 1)
                {
                    PanelBase<GameInfoView>.Instance.uifollowTarget.SetTarget(activeCars[i]);
                    break;
                }
            }
        }   
    }

    /// <summary>
    /// Builds the results table ordered by rank. It needs every rank to be unique and in the range
    /// 1 to cars.Count, because each entry is placed at index rank - 1.
    /// </summary>
    public virtual OverArgs Settlement()
    {
        List<OverRankInfoArgs> rankInfos = new List<OverRankInfoArgs>();
        OverRankInfoArgs[] rankedInfos = new OverRankInfoArgs[cars.Count];
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < cars.Count; i++)
        {
            OverRankInfoArgs ori;
            if (cars[i] != playerAICarControll)
            {
                ori = new OverRankInfoArgs(cars[i].rank, cars[i].racername, cars[i].cl, cars[i].carname, cars[i].alltime, cars[i].isPlayer, cars[i].lap);
            }
            else
            {
                // The player's entry uses this controller's race clock (alltime) instead of the
                // car's own timer.
                ori = new OverRankInfoArgs(cars[i].rank, cars[i].racername, cars[i].cl, cars[i].carname, alltime, cars[i].isPlayer, cars[i].lap);
            }
            rankInfos.Add(ori);
            sb.Append(ori.rank + "_");
        }

        for (int i = 0; i < rankInfos.Count; i++)
        {
            rankedInfos[rankInfos[i].rank - 1] = rankInfos[i];
        }
        int playerIndex = 0;
        // If no entry is marked as the player, playerIndex stays 0.
        for (int i = 0; i < rankedInfos.Length; i++)
        {
            if (rankedInfos[i].isPlayer)
            {
                playerIndex = i;
                break;
            }
        }
        if (playerIndex < rankedInfos.Length)
        {
            for (int i = playerIndex + 1; i < rankedInfos.Length; i++)
            {
                // Uses the index rather than the rank, which is the same thing here because
                // rankedInfos is ordered by rank.
                rankedInfos[i].timer += i * 0.6f;
                // For example, with the player at index 2, the entries at index 3 and 4 get 1.8 s
                // and 2.4 s added before their time text is rebuilt.
                rankedInfos[i].SetTime();
            }
        }
        return new OverArgs(rankedInfos, lapdates.ToArray(),star,MapManager.Instance.currentMap.Id, MapManager.Instance.currentMap.isexam,
            MapManager.Instance.Episodes[MapManager.Instance.GetCurrentMapInEpisode()].episode_name,
            playerAICarControll.rank);
    }
    /// <summary>
    /// Lowers drag so that the car coasts on after the finish, shows win or lose, and after 1.5
    /// seconds hands the detailed results to GameManager's game-over callback.
    /// </summary>
    private IEnumerator ShowOverPanel(OverArgs oa)
    {
        playerCarControll.rigid.drag = 0.05f;
        PanelBase<OverView>.Instance.ShowSuccess(oa.winorlose);
        yield return new WaitForSeconds(1.5f);
        GameManager.GameOver(() =>
        {
            PanelBase<OverView>.Instance.ShowSomeThing(oa);
        });
    }

    /// <summary>
    /// Empty here, so star stays 0 unless a mode overrides this.
    /// </summary>
    protected virtual void CalculateStar(int rank)
    {

    }

    /// <summary>
    /// On exam maps, it unlocks the map's episode unless the map belongs to the last episode. On
    /// other maps, it stores this race's alltime as the best time without comparing it to the old
    /// one.
    /// </summary>
    protected void PassCurrentMap()
    {
        if(MapManager.Instance.currentMap.isexam)
        {
            if (!MapManager.Instance.Episodes[MapManager.Instance.Episodes.Length - 1].maps.Contains(MapManager.Instance.currentMap))
            {
                MapManager.Instance.UnLockedEpisode(MapManager.Instance.currentMap.episodeid);
            }
        }
        else
        {
            MapManager.Instance.currentMap.BestTime = alltime;
        }
    }
    /// <summary>
    /// Adds frame time to the fraction of the current second, then carries whole seconds into
    /// second and 60 seconds into minute. The minute label only changes on rollover and the second
    /// label on each new second.
    /// </summary>
    public virtual void CalculateAndUpdateTime()
    {
        millisecond += Time.deltaTime;
        if (millisecond >= 1)
        {
            millisecond -= 1;
            second++;
            if (second >= 60)
            {
                minute++;
                second = 0;
                PanelBase<GameInfoView>.Instance.txtMinute.text = minute.ToString(twoDigits) + timeSeparator;
            }
            PanelBase<GameInfoView>.Instance.txtSecond.text = second.ToString(twoDigits) + timeSeparator;
        }
        txtUpdateTimer += Time.deltaTime;
        // Text is refreshed about ten times a second. A fraction of 0.456 gives 45.6, which is
        // formatted as "46"; the speed shown is CurrentSpeed * 1.5, so 80 shows as "120".
        if (txtUpdateTimer > 0.1f)
        {
            PanelBase<GameInfoView>.Instance.txtMilliSecond.text = (millisecond * 100).ToString(twoDigits);
            txtUpdateTimer = 0;

            PanelBase<GameInfoView>.Instance.txtCurrentSpeed.text = (playerCarControll.CurrentSpeed * 1.5f).ToString(threeDigits);
        }
    }
    /// <summary>
    /// Per-frame nitro update. The small-boost branch has priority, but the start rules keep the
    /// two modes from running together. Once both mode flags are off, the boost state is cleared in
    /// the same call.
    /// </summary>
    public void PlayerUseFull()
    {
        if (useFull)
        {
            if (usefulltime)
            {
                // Shake only applies on the ground, above 100 speed, in the third-person camera.
                // Its amplitude is ±0.3 × decliningrate degrees, scaled by the ramp and by speed /
                // maxspeed; a big boost at half of maxspeed with the full ramp gives ±0.3 degrees.
                if (playerCarControll.RearLeftWheelCollider.isGrounded && playerCarControll.CurrentSpeed > 100 && RCC_Camera.Instance.cameraMode == RCC_Camera.CameraMode.TPS)
                {
                    shakeRamp += Time.deltaTime * 2;
                    shakeRamp = Mathf.Clamp01(shakeRamp);

                    shakeAngles.x = Random.Range(-0.3f * decliningrate, 0.3f * decliningrate) * shakeRamp;
                    RCC_Camera.Instance.cam.transform.localEulerAngles = shakeAngles * playerCarControll.CurrentSpeed / playerCarControll.maxspeed;
                }
                useFullTime += Time.deltaTime;
                // The small boost burns decliningrate (1) fuel units per second, so a full gauge
                // of 10 lasts 10 seconds.
                fullTime -= Time.deltaTime * decliningrate;
                // The FOV eases toward the boost target at a rate of 5 per second, then back
                // toward 60 once the boost is over.
                RCC_Camera.Instance.maximumFOV = Mathf.Lerp(RCC_Camera.Instance.maximumFOV, cameraMaxFov, Time.deltaTime * 5);
                PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime / playerCarControll.initialFuel;
                if (fullTime <= 0)
                {
                    usefulltime = false;
                }
            }
            else if(usenostime)
            {
                if (playerCarControll.RearLeftWheelCollider.isGrounded && playerCarControll.CurrentSpeed > 100 && RCC_Camera.Instance.cameraMode == RCC_Camera.CameraMode.TPS)
                {
                    shakeRamp += Time.deltaTime * 2;
                    shakeRamp = Mathf.Clamp01(shakeRamp);

                    shakeAngles.x = Random.Range(-0.3f * decliningrate, 0.3f * decliningrate) * shakeRamp;
                    RCC_Camera.Instance.cam.transform.localEulerAngles = shakeAngles * playerCarControll.CurrentSpeed / playerCarControll.maxspeed;
                }
                useFullTime += Time.deltaTime;
                nosTime -= Time.deltaTime;
                // The big boost is a fixed 8-second countdown, shown as nosTime / 8 on its own
                // gauge.
                PanelBase<GameInfoView>.Instance.imgNostime.fillAmount = nosTime / 8f;
                RCC_Camera.Instance.maximumFOV = Mathf.Lerp(RCC_Camera.Instance.maximumFOV, cameraMaxFov, Time.deltaTime * 5);
                if (nosTime <= 0)
                {
                    usenostime = false;
                    // The NOS gauge refills and flashes only when at least one NOS charge is left.
                    if (PlayerManager.Instance.Nos > 0)
                    {
                        PanelBase<GameInfoView>.Instance.imgNostime.fillAmount = 1f;
                        PanelBase<GameInfoView>.Instance.FullAAni.StartShow(true);
                    }
                }
            }
            if(!usenostime && !usefulltime)
            {
                shakeRamp = 0;
                useFull = false;
                fbp.enabled = false;
                decliningrate = 0;
                // The boost added to the live stats is undone by copying the initial values back,
                // not by subtracting, so the stats return to their InitPlayer values whichever
                // boost ran.
                playerCarControll.maxspeed = playerCarControll.initialMaxSpeed;
                playerCarControll.engineTorque = playerCarControll.initialEngineTorque;
                playerCarControll.maxEngineRPM = playerCarControll.initialMaxEngingeRPM;
                RCC_Camera.Instance.speedf = 150;
                playerCarControll.Flame1.SetActive(false);
                playerCarControll.Flame2.SetActive(false);
                useFullTime = 0;
                playerCarControll.NOSSound.Stop();
            }
        }
        else
        {
            RCC_Camera.Instance.maximumFOV = Mathf.Lerp(RCC_Camera.Instance.maximumFOV, 60, Time.deltaTime * 5);
            // Drifting without a boost refills fuel at 2 units per second, up to initialFuel. The
            // glow comes back once the gauge passes 1, the minimum the small boost needs.
            if (playerCarControll.driftingNow && fullTime < playerCarControll.initialFuel)
            {
                fullTime += Time.deltaTime * 2;
                PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime / playerCarControll.initialFuel;
                if (!imgfullGLactive && fullTime > 1)
                {
                    imgfullGLactive = true;
                    PanelBase<GameView>.Instance.ShowOrHideColorAAni(true);
                }
            }
        }
    }
    public virtual void UseFullInGuide()
    {
    }

    bool imgfullGLactive = true;
    /// <summary>
    /// Needs at least 1 unit of fuel and no running boost (decliningrate 0). It adds +20 max speed,
    /// +1000 RPM and +3000 torque, all undone when the fuel runs out.
    /// </summary>
    public void UseFullInGame() //小氮气
    {
        if(fullTime < 1)
        {
            return;
        }
        if(imgfullGLactive)
        {
            imgfullGLactive = false;
            PanelBase<GameView>.Instance.ShowOrHideColorAAni(false);
        }
        if (decliningrate == 0)
        {
            if (Random.Range(0, 10) > 2)
            {
                SoundManager.Instance.PlayAudioUninterrupted(small_NosMusicName[Random.Range(0, small_NosMusicName.Length)], true);
            }
            useFull = true;
            usefulltime = true;
            if (SetManager.Instance.Blur)
            {
                if (!fbp.enabled)
                {
                    fbp.enabled = true;
                }
            }
            playerCarControll.NOSSound.volume = SetManager.Instance.SoundVolume;
            playerCarControll.NOSSound.Play();
            playerCarControll.Flame1.SetActive(true);
            decliningrate = 1;
            playerCarControll.maxspeed += 20;
            playerCarControll.maxEngineRPM += 1000;
            playerCarControll.engineTorque += 3000;
            cameraMaxFov = 75;
            RCC_Camera.Instance.speedf = 100;
            SoundManager.Instance.PlayAudio("smallnos");
        }
    }
    /// <summary>
    /// Without NOS charges it only optionally shows the get-NOS prompt. It also refuses while any
    /// boost runs; otherwise it calls GetNos(1), counts the use for this lap and starts an 8-second
    /// boost of +40 speed, +2000 RPM and +6000 torque.
    /// </summary>
    public void UseFullInGame(bool showGetNos) //大氮气
    {
        if (PlayerManager.Instance.Nos <= 0)
        {
            if (showGetNos)
            {
                PanelBase<PauseView>.Instance.ShowGetNos();
            }
            return;
        }
        if (useFull) return;
        if (Random.Range(0, 10) > 2)
        {
            SoundManager.Instance.PlayAudioUninterrupted(big_NosMusicName[Random.Range(0, big_NosMusicName.Length)], true);
        }
        useFull = true;
        usenostime = true;
        if (SetManager.Instance.Blur)
        {
            if (!fbp.enabled)
            {
                fbp.enabled = true;
            }
        }
        playerCarControll.NOSSound.volume = SetManager.Instance.SoundVolume;
        playerCarControll.NOSSound.Play();
        PlayerManager.Instance.GetNos(1);
        useNosNum++;
        nosTime = 8f;
        decliningrate = 2;
        playerCarControll.Flame2.SetActive(true);
        PanelBase<GameInfoView>.Instance.txtNos.text = "X" + PlayerManager.Instance.Nos;
        PanelBase<GameInfoView>.Instance.FullAAni.StartShow(false);
        playerCarControll.maxspeed += 40;
        playerCarControll.maxEngineRPM += 2000;
        playerCarControll.engineTorque += 6000;
        playerCarControll.Flame2.SetActive(true);
        cameraMaxFov = 90;
        RCC_Camera.Instance.speedf = 100;
        SoundManager.Instance.PlayAudio("bignos");
    }

    /// <summary>
    /// Facing more than 130 degrees away from the track direction for 2 seconds shows the warning;
    /// 2 more seconds of warning reset the car's position. Any frame back inside 130 degrees clears
    /// both timers and the warning.
    /// </summary>
    public void CheckDir()
    {
        if (Vector3.Angle(playerAICarControll.currentDir, playerAICarControll.transform.forward) > 130)
        {
            checkDirTime += Time.deltaTime;
        }
        else
        {
            checkDirTime = 0;
            wrongWayTimer = 0;
            if (wrongWay)
            {
                PanelBase<GameInfoView>.Instance.HideNiXing();
            }
            wrongWay = false;
        }
        if (checkDirTime >= 2 && !wrongWay)
        {
            wrongWay = true;
            PanelBase<GameInfoView>.Instance.ShowNiXing();
            checkDirTime = 0;
        }
        if(wrongWay)
        {
            wrongWayTimer += Time.deltaTime;
            if(wrongWayTimer > 2)
            {
                playerAICarControll.RestPos();
                wrongWay = false;
                wrongWayTimer = 0;
                checkDirTime = 0;
                PanelBase<GameInfoView>.Instance.HideNiXing();
            }
        }
    }


    private float aiNosTimer;
    /// <summary>
    /// Every 13 seconds, each AI car in rank 6, 2 or 1 boosts with a 35 or 70 percent chance.
    /// Random.Range(0, 100) returns 0 to 99, so values below 35 are 35 of 100. AI cars in other
    /// ranks never boost here.
    /// </summary>
    public void AiNos()
    {
        aiNosTimer += Time.deltaTime;
        if (aiNosTimer > 13)
        {
            aiNosTimer = 0;
            for (int i = 0; i < activeCars.Count; i++)
            {
                if (activeCars[i] != playerAICarControll)
                {
                    if (activeCars[i].rank == 6)
                    {
                        if (Random.Range(0, 100) < probability0)
                        {
                            activeCars[i].UseFull();
                        }
                    }
                    else if (activeCars[i].rank == 2)
                    {
                        if (Random.Range(0, 100) < probability1)
                        {
                            activeCars[i].UseFull();
                        }
                    }
                    else if (activeCars[i].rank == 1)
                    {
                        if (Random.Range(0, 100) < probability2)
                        {
                            activeCars[i].UseFull();
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Maps a car's internal name to the display string shown in the UI; any unknown name returns
    /// null.
    /// </summary>
    private string GetDisplayName(string carname)
    {
        string displayName = null;
        if(carname == "Freque")
        {
            displayName = "弗雷克";
        }
        else if(carname == "Twilight Baron")
        {
            displayName = "黄昏男爵";
        }
        else if (carname == "Big Dipper")
        {
            displayName = "北斗七星";
        }
        else if (carname == "Aurora")
        {
            displayName = "奥罗拉";
        }
        else if (carname == "Falcon")
        {
            displayName = "天隼";
        }
        else if (carname == "Glory Knight")
        {
            displayName = "荣耀骑士";
        }
        else if (carname == "Sharp")
        {
            displayName = "夏普";
        }
        else if (carname == "Riptide")
        {
            displayName = "激流";
        }
        else if (carname == "Vortex")
        {
            displayName = "涡流";
        }
        else if (carname == "Thunderbirds")
        {
            displayName = "雷鸟";
        }
        else if (carname == "Warden")
        {
            displayName = "守望者";
        }
        else if (carname == "Shade")
        {
            displayName = "阴影";
        }
        else if (carname == "Brightly Lit")
        {
            displayName = "光明";
        }
        return displayName;
    }
}
