/*
 * Drives the main menu panel. Awake wires the button handlers, initialises the message window and
 * sign-in popup, picks a CanvasScaler match mode from the screen aspect, hides the promotional
 * controls and creates the EvneTixManager object once. Start then calls ShowPanel, which either
 * shows the menu or, a frame later, opens the car or map screen depending on GameMgr.backPanel.
 * The Play handler is added on the first Update, not in Awake. Hiding the menu always queues an
 * interstitial ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuView : PanelBase<MenuView>
{
    public Button btnMore;
    public Button btnPlay;
    public Button btnExit;
    public Button btnGame1;
    public Button btnGame2;
    public Button btnOpenWeb;
    public Text txtTapToPlay;
    //向上放大弹窗(签到)
    public MessageWindow messageWindow;
    //签到
    public Sign sign;
    /// <summary>
    /// Becomes true after Update has registered the Play button, so the handler is added only once.
    /// </summary>
    private bool playRegistered;
    static bool managerCreated;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnMore, OnBtnMoreClick);
        RegisterBtn(btnExit, OnBtnExitClick);
        RegisterBtn(btnOpenWeb, () => {
        });
        // The trailing number is the value that selects a case in OnBtnGameClick.
        RegisterBtn(btnGame1, OnBtnGameClick, 1);  //更多游戏1
        RegisterBtn(btnGame2, OnBtnGameClick, 2);  //更多游戏2
        messageWindow.Init();
        sign.Init();

        // The reference aspect is 1280/720, about 1.78. A 1024x768 screen (1.33) is narrower, so
        // matchValue becomes 1.78/1.33, about 1.33, and the scaler matches width (0). A 1920x1080
        // screen is not narrower, so matchValue stays 0 and the scaler matches height (1).
        float expectedRatio = 1280f / 720f;
        float matchValue = 0f;
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        float currentRatio = screenWidth / screenHeight;
        if (currentRatio < expectedRatio)
        {
            matchValue = expectedRatio / currentRatio;
        }
        // The panel's parent must carry a CanvasScaler; otherwise scaler is null below.
        CanvasScaler scaler = transform.parent.GetComponent<CanvasScaler>();

        if (matchValue == 0)
        {
            scaler.matchWidthOrHeight = 1;
        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }
        HideUI();
        // The static flag survives scene reloads, so only one EvneTixManager object is ever
        // created per run.
        if (!managerCreated)
        {
            new GameObject("EvneTixManager").AddComponent<EvneTixManager>();
            managerCreated = true;
        }
    }

    void Start()
    {
        if (!PlayerManager.Instance.GuideEd)
        {
            ShowPanel();
        }
        else
        {
            ShowPanel();
        }
    }
    void OnBtnPlayClick()
    {
        SoundManager.Instance.PlayAudio("start");
        // A full-screen ad runs only if either counter is positive. The menu is hidden and
        // CarsView opened inside the ad callback, so the switch waits until AdsManager invokes it.
        if (PlayerManager.Instance.PlayNum > 0 || PlayerManager.Instance.StartNum > 0)
        {
            AdsManager.ShowFullAds(() =>
            {
                HidePanel();
                PanelBase<CarsView>.Instance.ShowPanel();
            });
        }
        else
        {
            HidePanel();
            PanelBase<CarsView>.Instance.ShowPanel();
        }

    }
    #region 更多
    void OnBtnMoreClick()
    {
        PanelBase<ShareView>.Instance.ShowPanelAndMore();
        SoundManager.Instance.PlayAudio("click");
    }
    #endregion
    /// <summary>
    ///   退出游戏
    /// </summary>
    void OnBtnExitClick()
    {
        SoundManager.Instance.PlayAudio("click");
        EvneTixManager.OnExit();
    }
    void OnBtnGameClick(int i)
    {
        // Values other than 1 and 2 do nothing.
        switch (i)
        {
            case 1:
                GameManager.OpenDownload("com.racing.car.driving.city.iracing");
                break;
            case 2:
                GameManager.OpenDownload("com.racing.city.traffic.drift.car.iracing");
                break;
        }
    }

    public void ShowPanel()
    {
        // Restores normal time scale before any screen opens, so the scaled WaitForSeconds in
        // ShowAds runs at normal speed.
        Time.timeScale = 1;
        // GameMgr.backPanel chooses which screen the player returns to. Any value not listed here leaves
        // the menu hidden.
        switch (GameMgr.backPanel)
        {
            case BackPanel.Normal:
                UIGameObject.SetActive(true);
                break;
            case BackPanel.Cars:
                StartCoroutine(ShowCars());
                break;
            case BackPanel.NextCar:
                // Advances the selected car before CarsView opens, so it shows the next car.
                CarManager.Instance.currentCar = CarManager.Instance.GetNextCar();

                StartCoroutine(ShowCars());
                break;
            case BackPanel.CarUP:
                StartCoroutine(ShowCars());
                break;
            case BackPanel.Gift:
                StartCoroutine(ShowCars());
                break;
            case BackPanel.Map:
                StartCoroutine(ShowMap());
                break;
        }

        // Runs for every backPanel value, including those that leave the menu hidden.
        GameManager.GameStart();



    }


    private void Update()
    {
        if (!playRegistered)
        {
            RegisterBtn(btnPlay, OnBtnPlayClick);
            playRegistered = true;
        }
    }

    IEnumerator ShowCars()
    {
        // Yielding a plain value waits one frame, so CarsView opens on the next frame.
        yield return 1f;
        PanelBase<CarsView>.Instance.ShowPanel();
    }

    IEnumerator ShowMap()
    {
        // Same one-frame delay as ShowCars before the map selection opens.
        yield return 1f;
        MapView.Instance.ShowPanelSelectedMap();
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);

        StartCoroutine(ShowAds());
    }

    /// <summary>
    /// Pulses the tap-to-play font between 25 and 35. time rises while growing and falls while
    /// shrinking, and Lerp maps time/0.5 (clamped to 0..1) to a size, e.g. time 0.25 gives 30.
    /// </summary>
    private IEnumerator TextAni()
    {
        float time = 0;
        bool grow = false;
        txtTapToPlay.fontSize = 25;
        while (true)
        {
            // Direction flips only when the truncated size is exactly 25 or 35.
            if (txtTapToPlay.fontSize == 25)
            {
                grow = true;
            }
            else if (txtTapToPlay.fontSize == 35)
            {
                grow = false;
            }
            if (grow)
            {
                time += Time.deltaTime;
            }
            else
            {
                time -= Time.deltaTime;
            }
            txtTapToPlay.fontSize = (int)Mathf.Lerp(25f, 35f, time / 0.5f);
            yield return 1f;
        }
    }
    /// <summary>
    /// 隐藏UI
    /// </summary>
    void HideUI()
    {
        btnMore.gameObject.SetActive(false);
        // Hides the parent container of the more-games buttons, so both game buttons disappear.
        btnGame1.gameObject.transform.parent.gameObject.SetActive(false);
        btnOpenWeb.gameObject.SetActive(false);
        txtTapToPlay.text = "点击继续";
        // Moves the label 100 units down from wherever it currently sits.
        txtTapToPlay.transform.localPosition = new Vector2(txtTapToPlay.transform.localPosition.x, txtTapToPlay.transform.localPosition.y - 100);
        
        EvneTixManager.ShowBannerAds();
    }
    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(0.1f);
        EvneTixManager.ShowInterstitialAd_Shop();

    }
}
