/*
 * Drives a chapter map panel in Unity UI. `Start` fills in chapter names and lock icons from
 * `MapManager`, stores where the level list sits when shown and when hidden, and opens on the
 * chapter that holds the current map. Clicking a locked chapter opens an exam popup with its fee;
 * clicking an unlocked one slides out the level list, rebuilds its rows from a prefab, and slides
 * it back in. `episodeIndex` is shared by the click handlers, the exam popup and the exam button,
 * so it must point at the chapter whose fee is charged. Choosing a level row or paying for an exam
 * sets `MapManager.Instance.currentMap` and shows the `Load` object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Gets its singleton `Instance` through `PanelBase&lt;MapView&gt;`, the same way it reaches other
/// panels such as `PanelBase&lt;ShopView&gt;.Instance`.
/// </summary>
public class MapView : PanelBase<MapView> {

    #region Param
    /// <summary>
    /// Index shared by `MapManager.Instance.Episodes` and `btnEpisodes`. It is set in `Start`,
    /// `OnBtnEpisodeClick` and `UpdateExamInfo`, and read by `OnBtnExamClick` to find the exam
    /// price.
    /// </summary>
    private int episodeIndex;
    /// <summary>
    /// 每个章节的按钮
    /// </summary>
    public Button[] btnEpisodes;
    /// <summary>
    /// 每个章节的名称
    /// </summary>
    public Text[] txtEpisodeNames;
    /// <summary>
    /// 章节锁
    /// </summary>
    public Image[] imgEpisodeLocked;
    /// <summary>
    /// 金币钻石数量
    /// </summary>
    public Text txtPlayerTickets, txtPlayerCoins, txtPlayerNos;
    #region Top UI
    /// <summary>
    /// 返回按钮
    /// </summary>
    public Button btnBack;
    /// <summary>
    /// 免费金币按钮
    /// </summary>
    public Button btnGetNos, btnGetDiamond, btnGetCoins, btnGetFree;
    /// <summary>
    /// 关闭考试按钮
    /// </summary>
    public Button btnClose;
    /// <summary>
    /// 级别,排名,成绩,设置
    /// </summary>
    public Button btnLevel, btnRank, btnExam, btnSet;
    #endregion

    #region ExamInfo
    /// <summary>
    /// 奖励金额文本
    /// </summary>
    public Text txtPrize;
    /// <summary>
    /// 章节名称
    /// </summary>
    public Text txtEpisodeName;
    /// <summary>
    /// 考试名称,考试等级,考试要求
    /// </summary>
    public Text txtExamName, txtLevelName, txtExemDes;

    /// <summary>
    /// 考试地图文本描述
    /// </summary>
    public Text txtDes;
    /// <summary>
    /// 考试奖励图标
    /// </summary>
    public Image imgPrize;
    /// <summary>
    /// 考试地图图标
    /// </summary>
    public Image imgExamMap;
    /// <summary>
    /// 考试背景
    /// </summary>
    public Image imgExam;
    /// <summary>
    /// 显示每个章节的
    /// </summary>
    public Image imgShowLevel;
    /// <summary>
    /// 缩放背景
    /// </summary>
    public Image imgScale;
    /// <summary>
    /// 透明
    /// </summary>
    public Image imgCurrentEpisode;
    /// <summary>
    /// 当前地图图片
    /// </summary>
    public Image imgCurrentMap;
    /// <summary>
    /// 当前选中的章节
    /// </summary>
    public Image imgLevelCotiner;
    /// <summary>
    /// 当前选中章节图标显示位置
    /// </summary>
    Vector3 imgLevelCotinerShowPos;
    /// <summary>
    /// 当前选中章节图标隐藏位置
    /// </summary>
    Vector3 imgLevelCotinerHidePos;
    /// <summary>
    /// 图标隐藏位置
    /// </summary>
    public RectTransform LevelCotinerHide;
    /// <summary>
    /// 滚动条
    /// </summary>
    public ScrollRect episodeScrollRect;
    /// <summary>
    /// 货币钻石图标
    /// </summary>
    public Sprite[] coinAndDiamond;
    /// <summary>
    /// 地图图标
    /// </summary>
    public Sprite[] mapSprites;
    /// <summary>
    /// 考试图标
    /// </summary>
    public Sprite[] examMapSprites;
    /// <summary>
    /// 金币图标
    /// </summary>
    public Sprite coin;
    /// <summary>
    /// 钻石图标
    /// </summary>
    public Sprite diamond;
    /// <summary>
    /// 车的容器
    /// </summary>
    public GameObject carContatiner;
    /// <summary>
    /// 每个地图选择
    /// </summary>
    public List<GameObject> mapList = new List<GameObject>();
    /// <summary>
    /// 加载
    /// </summary>
    public GameObject Load;
    /// <summary>
    /// 中心点的位置
    /// </summary>
    public Transform centrePos, levelCentrePos;

    /// <summary>
    /// Moved only along x by `SetMapContainerPos`, so that the highlighted chapter ends up under
    /// the panel centre.
    /// </summary>
    public Transform mapContainer;

    /// <summary>
    /// Parent of the level rows built in `ShowSelectGameMaps`. Its height is resized to fit them
    /// and `SetLevelCotiner` moves it along y.
    /// </summary>
    public RectTransform levelContainer;
    /// <summary>
    /// 选中的地图
    /// </summary>
    public GameObject selectMap;
    #endregion

    #endregion

    #region Lift cycle  
    /// <summary>
    /// Each chapter button gets its own array index as the argument, so `btnEpisodes[i]` always
    /// maps to `Episodes[i]`. The shop buttons pass page 2 (coins, diamonds) or page 3
    /// (`btnGetNos`) to `OnOpenShopPanel`.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnGetFree, OnBtnGetFreeCoinsClick);
        RegisterBtn(btnGetDiamond, OnOpenShopPanel, 2);
        RegisterBtn(btnGetCoins, OnOpenShopPanel, 2);
        RegisterBtn(btnGetNos, OnOpenShopPanel, 3);
        RegisterBtn(btnSet, OnBtnSetClick);
        RegisterBtn(btnRank, OnBtnRankClick);
        RegisterBtn(btnLevel, OnBtnLevelClick);
        RegisterBtn(btnClose, HideExamInfo);
        RegisterBtn(btnExam, OnBtnExamClick);
        for (int i = 0; i < btnEpisodes.Length; i++)
        {
            RegisterBtn(btnEpisodes[i], OnBtnEpisodeClick, i);
        }
    }

    IEnumerator Start()
    {
        // Yielding a plain value makes Unity resume on the next frame, so setup runs one frame
        // after the panel starts.
        yield return 1f;
        //初始化每个章节的开启状态
        for (int i = 0; i < txtEpisodeNames.Length; i++)
        {
            txtEpisodeNames[i].text = MapManager.Instance.Episodes[i].episode_name;
            imgEpisodeLocked[i].gameObject.SetActive(MapManager.Instance.Episodes[i].EpisodeLocked);
        }
        ChangeUI();
        ChangeUI1();
        // Starts on the chapter that contains the current map.
        episodeIndex = MapManager.Instance.GetCurrentMapInEpisode();
        // The show position is read from the layout before the container is moved. Swapping these
        // steps would store the hidden position as the show position.
        imgLevelCotinerShowPos = imgLevelCotiner.transform.localPosition;
        imgLevelCotinerHidePos = LevelCotinerHide.localPosition;
        imgLevelCotiner.transform.localPosition = imgLevelCotinerHidePos;
        imgLevelCotiner.gameObject.SetActive(false);
        imgExam.gameObject.SetActive(false);
        StartCoroutine(ShowAds());
    }

    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(0.1f);
        // Runs 0.1 s after `Start` finishes its setup.
        EvneTixManager.ShowInterstitialAd_Shop();
    }

    //返回第一页面
    private void OnBtnBackClick()
    {
        SoundManager.Instance.PlayAudio("click");
        HidePanel();
        PanelBase<CarsView>.Instance.ShowPanel();
    }
    //获取免费金币
    private void OnBtnGetFreeCoinsClick()
    {
        // Only records the ad reward type; nothing is shown or granted here.
        GameMgr.adGetType = AdGetType.Coins;
    }
    //设置
    private void OnBtnSetClick()
    {
        PanelBase<SetView>.Instance.ShowSeting();
        SoundManager.Instance.PlayAudio("click");
    }
    //打开商店
    private void OnOpenShopPanel(int page)
    {
        Debug.Log("打开商店页面1");
        EvneTixManager.ShowInterstitialAd_ShopClick();
        SoundManager.Instance.PlayAudio("click");
        PanelBase<ShopView>.Instance.ShowShopPanel(page);
        
        
    }
    //加载
    public void LoadGameByVideo()
    {
        Load.SetActive(true);
    }
    //排行榜
    private void OnBtnRankClick()
    {
        GameManager.ShowLeaderboardsRequested(MapManager.Instance.PassMaxLevel(), 1);
    }
    //展示成绩
    private void OnBtnLevelClick()
    {
        GameManager.ShowAchievementsRequested(MapManager.Instance.PassMaxLevel(),PlayerManager.Instance.UsedNos, PlayerManager.Instance.Getcoins, PlayerManager.Instance.UsedDia,
            CarManager.Instance.GetCarNumByCarlevel(CarLevel.SS));
    }
    //关闭考试
    private void HideExamInfo()
    {
        // Shrinks the exam map from full size to zero while fading out the popup, both with 0.2
        // values.
        UIAnimation.Instance.TransformScale(imgExamMap.rectTransform, Vector3.one, Vector3.zero, 0.2f, 0.2f);
        UIAnimation.Instance.ShowOrHideGameObject(imgExam.gameObject, 0.2f, false);
        SoundManager.Instance.PlayAudio("click");
    }
    //点击章节展示显示考试内容
    void OnBtnEpisodeClick(int i)
    {
        //判断章节是否被锁
        if (MapManager.Instance.Episodes[i].EpisodeLocked)
        {
            UIAnimation.Instance.TransformPosition(imgLevelCotiner.rectTransform, imgLevelCotiner.rectTransform.localPosition, imgLevelCotinerHidePos, 0.2f, 0f);
            UIAnimation.Instance.ShowOrHideGameObject(imgLevelCotiner.gameObject, 0.2f, false);

            imgExam.gameObject.SetActive(true);
            imgExamMap.transform.localScale = Vector3.zero;
            UIAnimation.Instance.TransformScale(imgExamMap.rectTransform, Vector3.zero, Vector3.one, 0.2f, 0.2f);
            // `UpdateExamInfo` also sets `episodeIndex`, which the highlight move at the end of
            // this method and `OnBtnExamClick` both rely on.
            UpdateExamInfo(i);
        }
        else
        {
            SoundManager.Instance.PlayAudio("click");
            // A second click on a chapter whose list is already showing does nothing.
            if (episodeIndex == i && imgLevelCotiner.gameObject.activeSelf)
            {
                return;
            }
            episodeIndex = i;
            // The list slides out now and `ShowSelectLevel` rebuilds it after 0.3 s. The slide
            // back in is given 0.3f, the same figure as that wait.
            UIAnimation.Instance.TransformPosition(imgLevelCotiner.rectTransform, imgLevelCotiner.rectTransform.localPosition, imgLevelCotinerHidePos, 0.2f, 0f);
            StartCoroutine(ShowSelectLevel(i));
            UIAnimation.Instance.TransformPosition(imgLevelCotiner.rectTransform, imgLevelCotinerHidePos, imgLevelCotinerShowPos, 0.2f, 0.3f);
        }

        // Both branches end by moving the highlight onto the button for the chapter now selected.
        imgCurrentEpisode.transform.position = btnEpisodes[episodeIndex].transform.position;
    }

    /// <summary>
    /// 展示UI
    /// </summary>
    public void ShowPanel()
    {
        imgExam.gameObject.SetActive(false);
        UIGameObject.SetActive(true);
        carContatiner.SetActive(false);
        UpdateTopText();
        // Gives the panel a small pop-in, scaling the background from 0.9 to 1.
        UIAnimation.Instance.TransformScale(imgScale.GetComponent< RectTransform>(), Vector3.one * 0.9f, Vector3.one, 0.3f, 0);
        imgCurrentEpisode.transform.position = btnEpisodes[episodeIndex].transform.position;
        // Runs one frame later, so the map is centred on the highlight position set just above.
        StartCoroutine(SetMapContainerPos(UIGameObject.transform));
        // The level list is only moved to its hidden spot here, not deactivated.
        imgLevelCotiner.transform.localPosition = imgLevelCotinerHidePos;
    }

    public void ShowPanelSelectedMap()
    {
        ShowPanel();
        // Opens the current map's chapter through the normal click path: the list if it is
        // unlocked, the exam popup if it is locked.
        OnBtnEpisodeClick(MapManager.Instance.GetCurrentMapInEpisode());
    }
    /// <summary>
    /// 隐藏UI
    /// </summary>
    public void HidePanel()
    {
        UIGameObject.SetActive(false);
        carContatiner.SetActive(true);
        // The level list is deactivated, so the next click on any unlocked chapter passes the
        // repeat-click check.
        imgLevelCotiner.gameObject.SetActive(false);
    }

    /// <summary>
    ///设置货币和钻石数量
    /// </summary>
    public void UpdateTopText()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
    }

    /// <summary>
    ///判断考试是否可以进入,如果可以进入执行,关闭当前页面,加载考试关卡
    /// </summary>
    void OnBtnExamClick()
    {
        //判断考试类型,1代表是金币,判断金币是否足够,不足则购买
        if (MapManager.Instance.Episodes[episodeIndex].exam_price_type)
        {
            // A false return from `GetCoins` is treated as not enough coins, and the exam does not
            // start.
            if (!PlayerManager.Instance.GetCoins(MapManager.Instance.Episodes[episodeIndex].exam_price))
            {
                SoundManager.Instance.PlayAudio("wrong");
                // `WindowSwitch` picks the prompt: an ad-based offer, or a purchase offer that
                // opens shop page 2.
                if(EvneTixManager.WindowSwitch)
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想通过观看广告获取金币吗?", "金币"), () => { 
                        EvneTixManager.InterstitialAd_Buy();
                    });
                else
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想购买?", "金币"), () => { PanelBase<ShopView>.Instance.ShowShopPanel(2); });
                return;
            }
        }
        else
        {
            // Same check as the coin branch, using `GetTickets`. The purchase prompt also opens
            // shop page 2.
            if (!PlayerManager.Instance.GetTickets(MapManager.Instance.Episodes[episodeIndex].exam_price))
            {
                SoundManager.Instance.PlayAudio("wrong");
                if (EvneTixManager.WindowSwitch)
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想通过观看广告获取钻石吗?", "钻石"), () => {
                        EvneTixManager.InterstitialAd_Buy();
                    });
                else
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想购买?", "钻石"), () => { PanelBase<ShopView>.Instance.ShowShopPanel(2); });
                return;
            }
        }
        SoundManager.Instance.PlayAudio("start");
        // The exam's map becomes the current map and the `Load` object is shown. No scene load is
        // started from this method.
        MapManager.Instance.currentMap = MapManager.Instance.Episodes[episodeIndex].ExamMap;
        Load.gameObject.SetActive(true);
    }
    /// <summary>
    /// espiode描述更新
    /// </summary>
    /// <param name="episodeId"></param>
    void UpdateExamInfo(int episodeId)
    {
        // Sets the shared index, so the exam button charges for the chapter shown in the popup.
        episodeIndex = episodeId;
        txtExamName.text = MapManager.Instance.Episodes[episodeId].episode_name;
        txtLevelName.text = MapManager.Instance.Episodes[episodeId].exam_level_name;
        StringBuilder s = new StringBuilder();
        // Joins the lines with a newline between each pair. For example, ["A","B","C"] gives
        // "A\nB\nC", and an empty array leaves the text empty.
        for (int i = 0; i < MapManager.Instance.Episodes[episodeId].exam_des.Length; i++)
        {
            if (i != MapManager.Instance.Episodes[episodeId].exam_des.Length - 1)
            {
                s.Append(MapManager.Instance.Episodes[episodeId].exam_des[i] + "\n");
            }
            else
            {
                s.Append(MapManager.Instance.Episodes[episodeId].exam_des[i]);
            }
        }
        txtExemDes.text = s.ToString();
        txtDes.text = MapManager.Instance.Episodes[episodeId].ExamMap.des;
        // `exam_sceneid` must be a valid index into `examMapSprites`.
        imgExamMap.sprite = examMapSprites[MapManager.Instance.Episodes[episodeId].exam_sceneid];
        // Shows the icon for the fee currency; here true means coin.
        if (MapManager.Instance.Episodes[episodeIndex].exam_price_type)
        {
            imgPrize.sprite = coin;
        }
        else
        {
            imgPrize.sprite = diamond;
        }
        txtPrize.text = MapManager.Instance.Episodes[episodeIndex].exam_price.ToString();
    }
    /// <summary>
    /// 当前章节在中心位置
    /// </summary>
    /// <param name="centre"></param>
    /// <returns></returns>
    IEnumerator SetMapContainerPos(Transform centre)
    {
        // Waits a frame so that the positions read below are the ones after `ShowPanel` moved the
        // highlight.
        yield return 1f;
        // offsetX is the horizontal gap from the panel centre to the highlighted chapter; moving the
        // map container by offsetX centres that chapter.
        float offsetX = centre.transform.position.x - imgCurrentEpisode.transform.position.x;
        // Example: centre at x=0 and highlight at x=3 give offsetX = -3, so the container slides 3
        // units left.
        Vector3 startPos = mapContainer.transform.position, endPos = mapContainer.transform.position + new Vector3(offsetX, 0, 0);
        float time = 0f;
        float speedTime = 0.2f;
        while (time < speedTime)
        {
            time += Time.deltaTime;
            // On the last step `time / speedTime` can go past 1. `Vector3.Lerp` clamps it, so the
            // container stops exactly at endPos after about 0.2 s.
            mapContainer.transform.position = Vector3.Lerp(startPos, endPos, time / speedTime);
            yield return null;
        }
    }
    /// <summary>
    /// 选关页面延时
    /// </summary>
    /// <param name="Episodeid"></param>
    /// <returns></returns>
    IEnumerator ShowSelectLevel(int Episodeid)
    {
        yield return new WaitForSeconds(0.3f);
        ShowSelectGameMaps(Episodeid);
    }
    /// <summary>
    /// 选择地图
    /// </summary>
    /// <param name="Episodeid"></param>
    void ShowSelectGameMaps(int Episodeid)
    {
        // The current-map marker is moved out of the old rows first. Otherwise destroying those
        // rows would also destroy the marker.
        imgCurrentMap.transform.parent = imgLevelCotiner.transform;
        imgLevelCotiner.gameObject.SetActive(true);
        List<Map> maps = new List<Map>();
        // Copies every map in the chapter except the last one, so a chapter with 6 maps gives 5
        // rows.
        for (int i = 0; i < MapManager.Instance.Episodes[Episodeid].maps.Count - 1; i++)
        {
            maps.Add(MapManager.Instance.Episodes[Episodeid].maps[i]);
        }
        for (int i = 0; i < mapList.Count; i++)
        {
            // `Destroy` only takes effect at the end of the frame, so the list is replaced with a
            // new one instead of relying on the old objects being gone.
            Destroy(mapList[i]);
        }
        mapList = new List<GameObject>();
        float levelheight = 98;

        // Each row is 98 units tall, so 5 rows give a container height of 490.
        levelContainer.sizeDelta = new Vector2(levelContainer.sizeDelta.x, levelheight * maps.Count);
        for (int i = 0; i < maps.Count; i++)
        {
            GameObject level = Instantiate(selectMap);
            level.transform.parent = levelContainer;
            level.transform.localScale = Vector3.one;
            MapSelelct mapSelect = level.GetComponent<MapSelelct>();
            Map map = maps[i];
            // The row's callback passes a map id to `MapClick`. `sceneId` indexes `mapSprites`,
            // and the best time is formatted by `Help.FormatSeconds`.
            mapSelect.Init(map.Id, map.Locked, map.played, map.level_name, mapSprites[map.sceneId], map.scene_name, map.StarNum, Help.FormatSeconds(map.BestTime), o => MapClick(o));
            mapList.Add(level);
        }
        // `currentMapIndexIn` indexes the new rows, so it must be less than the row count
        // (maps.Count - 1).
        imgCurrentMap.transform.parent = mapList[MapManager.Instance.Episodes[Episodeid].currentMapIndexIn].transform;
        imgCurrentMap.transform.localPosition = Vector3.zero;
        txtEpisodeName.text = MapManager.Instance.Episodes[Episodeid].episode_name;
        // The list is centred on the current map a frame later, once the new rows are in place.
        StartCoroutine(SetLevelCotiner());
    }
    /// <summary>
    /// levels容器屏幕居中
    /// </summary>
    /// <returns></returns>
    IEnumerator SetLevelCotiner()
    {
        yield return 1f;
        // The y gap between the list frame and the marker. Shifting the container by it puts the
        // current map's row level with the frame.
        float offsetY = imgLevelCotiner.transform.position.y - imgCurrentMap.transform.position.y;
        levelContainer.transform.position = levelContainer.transform.position + new Vector3(0, offsetY, 0);
    }
    /// <summary>
    /// 加载单机关卡
    /// </summary>
    /// <param name="id"></param>
    private void MapClick(int id)
    {
        // This `mapList` belongs to `MapManager` and is indexed by map id; it is not the panel's
        // row list.
        MapManager.Instance.currentMap = MapManager.Instance.mapList[id];
        SoundManager.Instance.PlayAudio("start");
        // The callback given to `GameManager.LoadGame` shows the `Load` object.
        GameManager.LoadGame(() =>
        {
            Load.gameObject.SetActive(true);
        });
    }

    /**
   *   将界面上的英文文本替换为中文
   */
    void ChangeUI()
    {
        // Hides the free-coin, coin-shop, level and rank buttons, then swaps English labels in the
        // exam popup. A label changes only when both its object name and its exact text match.
        btnGetFree.gameObject.SetActive(false);
        btnGetCoins.gameObject.SetActive(false);
        btnLevel.gameObject.SetActive(false);
        btnRank.gameObject.SetActive(false);
        RectTransform[] rects = imgExam.gameObject.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < rects.Length; i++)
        {
            Text text = rects[i].GetComponent<Text>();
            if (text != null)
            {
                if (rects[i].gameObject.name == "Text (1)" && rects[i].GetComponent<Text>().text == "Exam fee")
                {
                    rects[i].GetComponent<Text>().text = "考试费";
                }
                else if (rects[i].gameObject.name == "Text" && rects[i].GetComponent<Text>().text == "GO")
                {
                    rects[i].GetComponent<Text>().text = "开始";
                }
            }
        }
        RectTransform[] loadRects = Load.gameObject.transform.GetComponentsInChildren<RectTransform>();
        // Takes the third `RectTransform` in `GetComponentsInChildren` order, which includes the
        // `Load` object itself. The change therefore depends on the child order under `Load`.
        loadRects[2].GetComponent<Text>().text = "正在加载....";
    }

    /// <summary>
    /// Same name-and-text matching as `ChangeUI`, run over the whole panel for two chapter labels.
    /// </summary>
    void ChangeUI1()
    {
        RectTransform[] rects = UIGameObject.gameObject.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < rects.Length; i++)
        {

            Text text = rects[i].GetComponent<Text>();
            if (text != null)
            {
                if (rects[i].gameObject.name == "txtEpisodeName4" && rects[i].GetComponent<Text>().text == "10-Super Racer")
                {
                    rects[i].GetComponent<Text>().text = "10-超级赛车手";
                }
                else if (rects[i].gameObject.name == "txtEpisodeName5" && rects[i].GetComponent<Text>().text == "11-Super Star")
                {
                    rects[i].GetComponent<Text>().text = "11-超级明星";
                }
            }
        }
    }

    #endregion

}
