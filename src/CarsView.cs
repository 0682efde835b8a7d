/*
 * Runs the garage screen, where the player browses, buys, paints and upgrades cars shown as a
 * model under CarPos. ShowPanel and the next/previous buttons go through ShowCar, which spawns the
 * model, tints it from the car's saved colour and fills the stat bars and labels from CarManager's
 * current Car. Purchases, paint swatches and stat upgrades charge coins or tickets through
 * PlayerManager, then refresh the balance labels and bars. The upgrade panel, paint panel, bonus
 * view and camera wander mode share one back button, which closes the first one it finds open, and
 * most of these paths switch dragCamera.CanWander. Several actions also schedule interstitial ads
 * after a short delay, and OnGUI draws an extra coin-box button while the panel is shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UIGameObject and RegisterBtn are used here without being declared, so they come from PanelBase.
/// Other panels reach this one through PanelBase&lt;CarsView&gt;.Instance, the same way this class
/// reaches ShopView, MapView and MenuView.
/// </summary>
public class CarsView : PanelBase<CarsView>
{
    /// <summary>
    /// Turns the displayed car; enabled by ShowPanel and disabled by HidePanel, so it only runs
    /// while the garage is up.
    /// </summary>
    public CameraRotate ccr;
    /// <summary>
    /// CanWander is cleared whenever a sub-panel, the lock overlay or another screen takes over,
    /// and set again when control returns to the bare car view.
    /// </summary>
    public DragCamera dragCamera;

    /// <summary>
    /// Not referenced anywhere in this class's code; it is set in the scene.
    /// </summary>
    public GameObject Rate;

    //返回按钮
    public Button btnBack;
    //右切换
    public Button btnNextCar;
    //左切换
    public Button btnPreCar;
    //购买汽车
    public Button btnBuyCar;

    //强化速度按钮
    public Button btnUpSpeed;
    //强化刹车
    public Button btnUpBrake;
    //强化燃料
    public Button btnUpFuel;
    //强化加速
    public Button btnUpAcc;

    //展示汽车个性化按钮
    public Button btnColor;
    //展示汽车强化升级按钮
    public Button btnUp;
    //分享汽车
    public Button btnShare;
    //查看排行榜
    public Button btnRank;
    //查看成就
    public Button btnLevel;
    //设置
    public Button btnSet;

    public Button btnBonus;
    public Button btnBonusStart;
    //喷漆应用
    public Button btnApplyColor;

    public Button btnRate;

    //前往地图选关
    public Button btnNext;
    //获取能量
    public Button btnGetNos;
    //获取钻石
    public Button btnGetDiamond;
    //获取金币
    public Button btnGetCoins;
    //获取免费金币
    public Button btnGetFree;
    //显示特价礼包
    public Button btnShowSpecial;
    //显示去广告
    public Button btnRemoveAds;
    //显示签到
    public Button btnShowSign;

    /// <summary>
    /// Resets the paint to the car's initColor; HideUI replaces its child label text.
    /// </summary>
    public Button btnColorInit;
    /// <summary>
    /// Registered in Awake with its array index, which becomes the swatch id for colorLockeds and
    /// currentcolorid. The button image colour is the paint colour applied.
    /// </summary>
    public Button[] btnColors;
    /// <summary>
    /// Entry i is shown while swatch i is locked; refreshed each time the paint panel opens.
    /// </summary>
    public Image[] imgColorlocked;

    /// <summary>
    /// These three balance labels must always hold plain integer text, because the *WithAni methods
    /// int.Parse them as the animation start value.
    /// </summary>
    public Text txtPlayerCoins;
    public Text txtPlayerTickets;
    public Text txtPlayerNos;
    public Text txtCarCoin;
    public Text txtCarName;
    public Text txtMaxSpeed;
    public Text txtAcc;
    public Text txtBrake;
    public Text txtMaxFuel;
    public Text txtAccUpCoins;
    public Text txtCurrentAcc;
    public Text txtNextAcc;
    public Text txtNextFuel;
    public Text txtCurrentFuel;
    public Text txtFuelUpCoins;
    public Text txtCurrentBrake;
    public Text txtNextBrake;
    public Text txtBrakeUpCoins;
    public Text txtCurrentSpeed;
    public Text txtNextSpeed;
    public Text txtSpeedUpCoins;

    /// <summary>
    /// The four stat bars; UpdateBasicsCarInfo sets their fillAmount by dividing each stat by a
    /// fixed scale.
    /// </summary>
    public Image imgSpeed;
    public Image imgBrake;
    public Image imgFuel;
    public Image imgAcc;
    public Image imgUp;
    public Image imgCarInfo;
    public Image imgColor;
    public Image imgLevel;
    /// <summary>
    /// Used only for its local position, the spot imgCarInfo slides to while the upgrade panel is
    /// open.
    /// </summary>
    public Image imgCarInfoToPos;
    public Image imgColorGL;
    public Image imgUpGL;
    public Image imgSpeedUpPrice;
    public Image imgAccUpPrice;
    public Image imgFuelUpPrice;
    public Image imgBrakeUpPrice;
    public Image imgUpBrake;
    public Image imgNextBrake;
    public Image imgUpNos;
    public Image imgNextNos;
    public Image imgUpAcc;
    public Image imgNextAcc;
    public Image imgUpSpeed;
    public Image imgNextSpeed;

    /// <summary>
    /// Lock overlay, shown in place of btnNext while the current car is locked.
    /// </summary>
    public RectTransform objLock;
    public Transform CarPos;
    /// <summary>
    /// Indexed by (int)car.carRate, so it needs one sprite for each CarLevel value up to the
    /// highest one used.
    /// </summary>
    public Sprite[] carLevel;
    /// <summary>
    /// Every price icon that shows the car's buy currency; UpdateInfo sets all of them to coin or
    /// dia.
    /// </summary>
    public Image[] ConisOrDia;
    public Sprite coin;
    public Sprite dia;

    /// <summary>
    /// PlayShare component on the current car model, replaced on every ShowCar(id, car); the colour
    /// methods read its body and spoiler materials from here.
    /// </summary>
    private PlayShare playShare;

    /// <summary>
    /// The spawned car model; DestroyCar clears it to null, and ShowCarLight assumes it is set.
    /// </summary>
    private GameObject CurrCarObj;
    /// <summary>
    /// Home positions captured once in Start. The slide animations start from offsets of these
    /// positions and return to them.
    /// </summary>
    private Vector3 imgUpPos;
    private RectTransform imgUpRct;
    private RectTransform imgCarInfoRct;
    private Vector3 imgCarInfoToUpPos;
    private Vector3 imgCarInfoPos;
    private RectTransform btnNextRct;
    private Vector3 btnNextPos;
    private RectTransform imgLevelRct;
    private Vector3 imgLevelPos;
    private RectTransform txtCarNameRct;
    private Vector3 txtCarNamePos;
    private RectTransform CarnameAndrate;
    private Vector3 CarnameAndratePos;
    /// <summary>
    /// Handed to each spawned model through PlayShare.SetCubeMap.
    /// </summary>
    public Cubemap cheku;
    /// <summary>
    /// Given the current car colour on every ShowCar(id, car).
    /// </summary>
    public ScrollingUVs scr;

    /// <summary>
    /// True from ShowPanel until HidePanel or the back button returns to the menu; OnGUI draws the
    /// coin-box button only while it is set.
    /// </summary>
    private bool IsShowButton;
    /// <summary>
    /// Written in place of both the next value and the price of a stat that has reached its maximum
    /// level.
    /// </summary>
    private string Max = "最大";

    /// <summary>
    /// Hides the optional buttons and relabels active texts first, then wires every button.
    /// RegisterBtn takes an optional argument that is passed back to the handler, so one handler
    /// serves several buttons.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        HideUI();
        ChangeUI();
        // The texture is fetched from StreamingAssets only when nothing was assigned in the
        // inspector; until it loads, OnGUI draws its button with no image.
        if (CoinBoxButton == null)
        {
            StartCoroutine(LoadTexture(Application.streamingAssetsPath + "/CoinBoxButton.png"));
        }
        // The indices 0 to 3 must match the switch in OnUpClick: 0 speed, 1 brake, 2 fuel, 3
        // acceleration.
        RegisterBtn(btnUpSpeed, OnUpClick, 0);
        RegisterBtn(btnUpBrake, OnUpClick, 1);
        RegisterBtn(btnUpFuel, OnUpClick, 2);
        RegisterBtn(btnUpAcc, OnUpClick, 3);
        RegisterBtn(btnBonus, OnBtnBonusClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnNext, OnBtnNextClick);
        RegisterBtn(btnNextCar, OnBtnNextCarClick, true);
        RegisterBtn(btnPreCar, OnBtnNextCarClick, false);
        RegisterBtn(btnBuyCar, OnBtnBuyCar);
        RegisterBtn(btnGetFree, OnBtnGetFreeClick);
        RegisterBtn(btnColorInit, OnBtnColorInitClick);
        // Diamonds and coins both open shop page 2; energy opens page 3.
        RegisterBtn(btnGetDiamond, OnOpenShopPanel, 2);
        RegisterBtn(btnGetCoins, OnOpenShopPanel, 2);
        RegisterBtn(btnGetNos, OnOpenShopPanel, 3);
        RegisterBtn(btnColor, OnBtnColorClick);
        RegisterBtn(btnUp, OnBtnShowUpClick);
        RegisterBtn(btnApplyColor, OnBtnApplyColorClick);
        RegisterBtn(btnRate, OnBtnRateClick);
        RegisterBtn(btnShare, OnBtnShareClick);
        RegisterBtn(btnRank, OnBtnRankClick);
        RegisterBtn(btnLevel, OnBtnLevelClick);
        RegisterBtn(btnSet, OnBtnSetClick);
        RegisterBtn(btnShowSign, OnBtnShowSignClick);
        // Opens shop page 2 and also reveals ShopView's imgCarGift image.
        RegisterBtn(btnShowSpecial, () =>
        {
            PanelBase<ShopView>.Instance.ShowShopPanel(2);
            PanelBase<ShopView>.Instance.imgCarGift.gameObject.SetActive(true);
            SoundManager.Instance.PlayAudio("open");

        });

        // The handler receives both the button and its index, so ColorChange can read the swatch
        // colour from the button image.
        for (int i = 0; i < btnColors.Length; i++)
        {
            RegisterBtn(btnColors[i], ColorChange, i);

        }
    }

    /// <summary>
    /// A coroutine Start: it waits a frame before reading layout positions. The cached rects stay
    /// null until it resumes, so ShowPanel, UpdateInfo, HideUp and OnBtnShowUpClick depend on it
    /// having run.
    /// </summary>
    private IEnumerator Start()
    {
        // Yielding any value that is not a yield instruction waits exactly one frame.
        yield return 1f;

        // Passes the fixed id 18 to the remove-ads button's GoodMono; ShowPanel and
        // ExitCameraWander query the same id through CheckForHave.
        btnRemoveAds.GetComponent<GoodMono>().Init(18);

        imgUpRct = imgUp.GetComponent<RectTransform>();
        imgUpPos = imgUpRct.localPosition;

        imgCarInfoRct = imgCarInfo.GetComponent<RectTransform>();
        // Only the target position is read from imgCarInfoToPos; imgCarInfo itself is never
        // reparented.
        imgCarInfoToUpPos = imgCarInfoToPos.GetComponent<RectTransform>().localPosition;
        imgCarInfoPos = imgCarInfoRct.localPosition;

        imgLevelRct = imgLevel.GetComponent<RectTransform>();
        imgLevelPos = imgLevelRct.localPosition;

        txtCarNameRct = txtCarName.GetComponent<RectTransform>();
        txtCarNamePos = txtCarNameRct.localPosition;

        btnNextRct = btnNext.GetComponent<RectTransform>();
        btnNextPos = btnNextRct.localPosition;

        // The car name text and its parent are separate: UpdateInfo slides the text, ShowPanel
        // slides the parent group.
        CarnameAndrate = txtCarName.transform.parent.GetComponent<RectTransform>();
        CarnameAndratePos = CarnameAndrate.localPosition;
    }





    /// <summary>
    /// Write-only. True hides the map button, shows the lock overlay and stops camera wander; false
    /// does the reverse. UpdateInfo and OnBtnBuyCar keep it in step with currentCar.Locked.
    /// </summary>
    public bool Lock
    {
        set
        {
            btnNext.gameObject.SetActive(!value);
            objLock.gameObject.SetActive(value);
            dragCamera.CanWander = !value;
        }
    }

    /// <summary>
    /// Entry point from other panels. It resets the overlays, refreshes all three balances, plays
    /// the intro animations and spawns the current car. It also runs the one-time check that keeps
    /// the daily sign prompt off the very first visit.
    /// </summary>
    public void ShowPanel()
    {
        IsShowButton = true;
        HideUI();
        ccr.enabled = true;

        if (!PlayerManager.Instance.CheckForHave(18))
        {
            btnShowSpecial.gameObject.SetActive(false);
        }
        else
        {
            btnShowSpecial.gameObject.SetActive(false);
        }
        // With ads removed, the sign button takes over the remove-ads button's spot on screen.
        if (PlayerManager.Instance.RemoveAds)
        {
            btnShowSign.transform.position = btnRemoveAds.transform.position;
        }
        UIGameObject.SetActive(true);
        UpdateCoins();
        UpdateTickets();
        UpdateNos();
        imgColor.gameObject.SetActive(false);
        imgColorGL.gameObject.SetActive(false);
        imgUpGL.gameObject.SetActive(false);

        // Slides the info card in from 854 units to its left over 0.4 s. For example, with a home
        // x of 100 it starts at x = -754 and ends at x = 100.
        Vector3 pos = new Vector3(imgCarInfoPos.x - 854f, imgCarInfoPos.y, imgCarInfoPos.z);
        UIAnimation.Instance.TransformPosition(imgCarInfoRct, pos, imgCarInfoPos, 0.4f, 0f);

        // The name-and-rate group enters from the opposite side, 854 units to the right, over the
        // same 0.4 s.
        pos = new Vector3(CarnameAndratePos.x + 854f, CarnameAndratePos.y, CarnameAndratePos.z);
        UIAnimation.Instance.TransformPosition(CarnameAndrate, pos, CarnameAndratePos, 0.4f, 0f);

        // All four buttons start fully transparent; only the prev/next arrows fade to white, over
        // 0.5 s after a 0.8 s delay.
        Color startColor = new Color(1, 1, 1, 0);

        btnRate.image.color = btnNextCar.image.color = btnPreCar.image.color = btnShare.image.color = startColor;
        UIAnimation.Instance.TransformColor(btnPreCar.image, startColor, Color.white, 0.5f, 0.8f);
        UIAnimation.Instance.TransformColor(btnNextCar.image, startColor, Color.white, 0.5f, 0.8f);

        // X scale 0 collapses the three side buttons; they then grow to full size over 0.3 s after
        // a 0.6 s delay.
        var startScale = new Vector3(0, 1, 1);
        var btnShowSpecialRct = btnShowSpecial.GetComponent<RectTransform>();
        var btnRemoveAdsRct = btnRemoveAds.GetComponent<RectTransform>();
        var btnShowSignRct = btnShowSign.GetComponent<RectTransform>();


        btnShowSpecialRct.localScale = startScale;
        btnRemoveAdsRct.localScale = startScale;
        btnShowSignRct.localScale = startScale;

        UIAnimation.Instance.TransformScale(btnShowSpecialRct, startScale, Vector3.one, 0.3f, 0.6f);
        UIAnimation.Instance.TransformScale(btnRemoveAdsRct, startScale, Vector3.one, 0.3f, 0.6f);
        UIAnimation.Instance.TransformScale(btnShowSignRct, startScale, Vector3.one, 0.3f, 0.6f);


        // currentCar is passed both for its ID, which picks the prefab, and as the Car whose stats
        // fill the labels.
        ShowCar(CarManager.Instance.currentCar.ID, CarManager.Instance.currentCar);

        // Restarts the menu music only if another clip is loaded, so reopening the garage doesn't
        // restart BGM0. It reads clip.name, so a clip must be assigned whenever SoundManager
        // exists.
        if (SoundManager.Instance != null && SoundManager.Instance.musicAudioCSource.clip.name != "BGM0")
        {
            SoundManager.Instance.PlayBGM("BGM0");
        }
        GameMgr.backPanel = BackPanel.Normal;

        // The key defaults to 1 and is set to 2 right after, so the first call on a device never
        // opens the sign prompt and later calls open it whenever canSign is true.
        if (PanelBase<MenuView>.Instance.sign.canSign)
        {
            if (PlayerPrefs.GetInt(firstVisitKey, 1) != 1)
            {
                PanelBase<MenuView>.Instance.sign.ShowSign();
            }
        }
        PlayerPrefs.SetInt(firstVisitKey, 2);
    }

    /// <summary>
    /// PlayerPrefs key for the first-visit check in ShowPanel; 1 (the default) means never shown, 2
    /// means shown before.
    /// </summary>
    private string firstVisitKey = "isfristfrist";

    /// <summary>
    /// Stops the OnGUI button, the car rotation and the panel, and destroys the spawned model.
    /// OnBtnNextClick calls it before opening the map.
    /// </summary>
    public void HidePanel()
    {
        IsShowButton = false;

        ccr.enabled = false;
        UIGameObject.SetActive(false);
        DestroyCar();
    }

    /// <summary>
    /// Hides the car model's anchor while the bonus view is open. OnBtnBackClick brings it back and
    /// re-enables wander only for an unlocked car.
    /// </summary>
    private void OnBtnBonusClick()
    {
        SoundManager.Instance.PlayAudio("click");
        CarPos.gameObject.SetActive(false);
        Bonus.Instance.Show();

        dragCamera.CanWander = false;
    }

    /// <summary>
    /// Shows the shop-click interstitial straight away, then opens the requested shop page.
    /// </summary>
    private void OnOpenShopPanel(int page)
    {
        Debug.Log("打开商店页面");
        EvneTixManager.ShowInterstitialAd_ShopClick();

        SoundManager.Instance.PlayAudio("click");
        //商店
        PanelBase<ShopView>.Instance.ShowShopPanel(page);
    }

    /// <summary>
    /// Closes one layer per press, in this order: bonus view, paint panel, upgrade panel, camera
    /// wander, and finally the garage itself, which returns to the main menu. An earlier layer that
    /// is open shadows every later one.
    /// </summary>
    private void OnBtnBackClick()
    {
        if (Bonus.Instance.UiGameObject.activeSelf)
        {
            CarPos.gameObject.SetActive(true);
            Bonus.Instance.Hide();
            dragCamera.CanWander = !CarManager.Instance.currentCar.Locked;
        }
        else if (imgColor.gameObject.activeSelf)
        {
            // Leaving paint without applying reverts the model to the car's stored colour, which
            // undoes any preview of a locked swatch.
            UpdateCarColor();
            SoundManager.Instance.PlayAudio("click");
            ShowOrHideColor(false);
            imgCarInfo.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(true);
            imgCarInfo.gameObject.SetActive(true);
            dragCamera.CanWander = true;
        }
        else if (imgUp.gameObject.activeSelf)
        {
            // HideUp also restores the prev/next buttons and the banner ad.
            SoundManager.Instance.PlayAudio("click");
            btnGetFree.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);
            HideUp();
            dragCamera.CanWander = true;
        }
        else if (dragCamera.wander)
        {
            // Only leaves wander mode; the garage stays open.
            dragCamera.OutCameraWander();
        }
        else
        {
            // The model must be destroyed here because the menu does not call HidePanel.
            DestroyCar();
            UIGameObject.SetActive(false);
            IsShowButton = false;
            PanelBase<MenuView>.Instance.ShowPanel();
            SoundManager.Instance.PlayAudio("click");
        }
    }

    /// <summary>
    /// Driving to the map is refused for a locked car; otherwise the garage closes and the map
    /// panel opens.
    /// </summary>
    private void OnBtnNextClick()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessageTusi("请先解锁汽车");
            SoundManager.Instance.PlayAudio("wrong");
        }
        else
        {
            HidePanel();
            PanelBase<MapView>.Instance.ShowPanel();
            SoundManager.Instance.PlayAudio("click");
        }
    }

    /// <summary>
    /// While false, the next/previous car buttons do nothing. TransformPos sets it back to true
    /// once a transfer that sets the parent finishes.
    /// </summary>
    private bool moveOK = true;

    /// <summary>
    /// Ignored while moveOK is false. The click sound plays only when the switch actually happens.
    /// </summary>
    private void OnBtnNextCarClick(bool isNext)
    {
        if (moveOK)
        {
            if (isNext)
            {
                ShowNextCar();
            }
            else
            {
                ShowPreCar();
            }
            SoundManager.Instance.PlayAudio("car");
        }
    }

    /// <summary>
    /// CoinsOrDia picks the currency: true charges coins, false charges tickets. A false result
    /// from GetCoins or GetTickets shows a dialog and returns before anything is unlocked; a true
    /// result is taken as a successful charge.
    /// </summary>
    private void OnBtnBuyCar()
    {
        if (CarManager.Instance.currentCar.CoinsOrDia)
        {
            if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.price))
            {
                UpdateCoins();

            }
            else
            {

                // WindowSwitch selects the dialog: when set, its callback offers an ad; otherwise
                // its callback opens shop page 2.
                if (EvneTixManager.WindowSwitch)
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想通过观看广告获取金币吗?", "金币"), () =>
                    {
                        EvneTixManager.InterstitialAd_Buy();
                    });
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想购买?", "金币"), () =>
                    {
                        PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    });
                }

                SoundManager.Instance.PlayAudio("wrong");
                return;
            }
        }
        else
        {
            if (PlayerManager.Instance.GetTickets(CarManager.Instance.currentCar.price))
            {
                UpdateTickets();
            }
            else
            {

                if (EvneTixManager.WindowSwitch)
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想通过观看广告获取钻石吗?", "钻石"), () =>
                    {
                        EvneTixManager.InterstitialAd_Buy();
                    });
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想购买?", "钻石"), () =>
                    {
                        PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    });

                }
                SoundManager.Instance.PlayAudio("wrong");
                return;
            }
        }
        // Started before Locked changes, while CurrCarObj is still the bought car, so the flash
        // plays on that model.
        StartCoroutine(ShowCarLight());
        // Lock is set from the car's own flag right after, so the map button reappears and the
        // lock overlay hides.
        CarManager.Instance.currentCar.Locked = false;
        Lock = CarManager.Instance.currentCar.Locked;

        //判断是不是第一次解锁
        if (CarManager.Instance.currentCar.carRate != CarLevel.C)
        {
            // Reached for any car whose rate is not CarLevel.C; the inner test only avoids
            // rewriting a flag that is already true.
            if (PlayerManager.Instance.First_unlocked_level_c != true)
            {
                PlayerManager.Instance.First_unlocked_level_c = true;
            }
        }

        // GetDisplayName returns null for names it doesn't list, so such a car's toast shows only
        // the suffix.
        MessageWindow.Instance.ShowMessageTusi(GetDisplayName(CarManager.Instance.currentCar.carname) + " 已解锁!");
        // Plays after the toast; the car stays selected and the panel stays on the info view.
        SoundManager.Instance.PlayAudio("unlock");
    }

    /// <summary>
    /// Flashes the model's "Light" child: after 0.1 s it goes off, 0.1 s later on, twice, then off
    /// 0.1 s after that, about 0.5 s in all. A model without that child just waits 0.1 s.
    /// </summary>
    private IEnumerator ShowCarLight()
    {
        // FindChild searches only the direct children of the model root, by exact name.
        var carLight = CurrCarObj.transform.FindChild("Light");

        var wait = new WaitForSeconds(0.1f);
        if (carLight)
        {
            for (int i = 0; i < 2; i++)
            {
                yield return wait;

                carLight.gameObject.SetActive(false);

                yield return wait;

                carLight.gameObject.SetActive(true);
            }
        }
        // The final off step runs after the loop, so the light ends hidden even though the loop
        // last switched it on.
        yield return wait;

        if (carLight)
        {
            carLight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Leaves wander mode, locks it, and marks the next ad reward as coins through
    /// GameMgr.adGetType.
    /// </summary>
    private void OnBtnGetFreeClick()
    {
        dragCamera.OutCameraWander();
        dragCamera.CanWander = false;

        GameMgr.adGetType = AdGetType.Coins;
    }

    /// <summary>
    /// The ad coroutine is started before the upgrade runs, so it fires 0.4 s later whether the
    /// upgrade succeeds or not.
    /// </summary>
    private void OnUpClick(int i)
    {
        StartCoroutine(DelayShowUpState(0.4f, "UpState"));
        switch (i)
        {
            case 0:
                UpSpeed();
                break;
            case 1:
                UpBrake();
                break;
            case 2:
                UpFuel();
                break;
            case 3:
                UpAcc();
                break;
        }
    }

    /// <summary>
    /// Toggles the paint panel. The paint interstitial is scheduled even when the car is locked and
    /// the method returns early.
    /// </summary>
    private void OnBtnColorClick()
    {
        Debug.Log("点击喷漆按钮");
        StartCoroutine(ShowAdsPenqi());
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessageTusi("锁定");
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }
        SoundManager.Instance.PlayAudio("click");
        // The upgrade panel is closed first, so the two sub-panels are never open together.
        if (imgUp.gameObject.activeSelf)
        {
            HideUp();
        }
        // Opening hides the banner ad and the info card and starts with the apply button hidden
        // until a locked swatch is picked.
        if (!imgColor.gameObject.activeSelf)
        {
            EvneTixManager.CloseBannerAds();
            imgCarInfo.gameObject.SetActive(false);
            btnApplyColor.gameObject.SetActive(false);
            ShowOrHideColor(true);
            dragCamera.CanWander = false;
        }
        else
        {
            // Closing by this button behaves like the back button: the model reverts to the car's
            // stored colour.
            UpdateCarColor();
            ShowOrHideColor(false);
            imgCarInfo.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(true);
            imgCarInfo.gameObject.SetActive(true);
            dragCamera.CanWander = true;
        }
    }

    /// <summary>
    /// Slides the upgrade panel 400 units left over 0.3 s, then brings the info card home over 0.2
    /// s after a 0.3 s delay, and deactivates the panel once its slide ends. The banner ad comes
    /// back.
    /// </summary>
    private void HideUp()
    {
        btnPreCar.gameObject.SetActive(true);
        btnNextCar.gameObject.SetActive(true);
        imgUpGL.gameObject.SetActive(false);
        UIAnimation.Instance.TransformPosition(imgUpRct, imgUpRct.localPosition, new Vector3(imgUpPos.x - 400f, imgUpPos.y, imgUpPos.z), 0.3f, 0);
        UIAnimation.Instance.TransformPosition(imgCarInfoRct, imgCarInfoRct.localPosition, imgCarInfoPos, 0.2f, 0.3f);
        UIAnimation.Instance.ShowOrHideGameObject(imgUpRct.gameObject, 0.3f, false);
        imgCarInfo.gameObject.SetActive(true);
        EvneTixManager.ShowBannerAds();
    }

    /// <summary>
    /// Toggles the upgrade panel. Opening from the paint panel first reverts any previewed colour,
    /// and both branches end by running ChangeUI so labels inside the now-visible panel are
    /// translated.
    /// </summary>
    public void OnBtnShowUpClick()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessageTusi("锁定");
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }
        SoundManager.Instance.PlayAudio("click");
        if (imgColor.gameObject.activeSelf)
        {
            UpdateCarColor();
            ShowOrHideColor(false);
        }
        if (!imgUp.gameObject.activeSelf)
        {
            imgUpGL.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(false);
            btnPreCar.gameObject.SetActive(false);
            btnNextCar.gameObject.SetActive(false);

            imgUp.gameObject.SetActive(true);
            // The panel is placed 400 units left of home before it slides in. That matches where
            // HideUp leaves it, so repeated toggles animate from the same place.
            imgUpRct.localPosition = new Vector3(imgUpPos.x - 400f, imgUpPos.y, imgUpPos.z);
            UIAnimation.Instance.TransformPosition(imgUpRct, imgUpRct.localPosition, imgUpPos, 0.3f, 0.3f);
            // Always starts the info card from its home position, then moves it to the
            // imgCarInfoToPos spot so it sits beside the upgrade panel.
            UIAnimation.Instance.TransformPosition(imgCarInfoRct, imgCarInfoPos, imgCarInfoToUpPos, 0.3f, 0);
            dragCamera.CanWander = false;
            Debug.Log("打开升级界面");
            // The upgrade interstitial fires one second after the panel opens.
            StartCoroutine(ShowAds());
        }
        else
        {
            imgUpGL.gameObject.SetActive(false);
            btnGetFree.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);
            btnPreCar.gameObject.SetActive(true);
            btnNextCar.gameObject.SetActive(true);
            HideUp();

            dragCamera.CanWander = true;
        }
        // Runs after activation so labels that were inactive during Awake are translated now.
        ChangeUI();
    }

    /// <summary>
    /// Index of the last clicked swatch, read by OnBtnApplyColorClick to unlock that swatch.
    /// </summary>
    private int currentcolorid;

    /// <summary>
    /// For a locked swatch the colour is only previewed and the apply button appears. For an
    /// unlocked one it is saved under STR_COLOR plus the car ID and committed to car.color. In both
    /// cases the materials and CarManager.currentColor take the new colour.
    /// </summary>
    private void ColorChange(Button currentBtn, int i)
    {
        currentcolorid = i;
        // colorLockeds[i] true means swatch i is still locked, the same meaning ShowOrHideColor
        // gives it.
        if (CarManager.Instance.currentCar.colorLockeds[i])
        {
            btnApplyColor.gameObject.SetActive(true);
        }
        else
        {
            PreviewLabs.PlayerPrefs.SetColor(Car.STR_COLOR + CarManager.Instance.currentCar.ID, currentBtn.image.color);
            CarManager.Instance.currentCar.color = currentBtn.image.color;
        }
        // A model may lack either material; each is tinted only if present.
        if (playShare.bodyMaterial)
        {
            playShare.bodyMaterial.SetColor("_DiffuseColor", currentBtn.image.color);
        }
        if (playShare.spoilerMaterial)
        {
            playShare.spoilerMaterial.SetColor("_DiffuseColor", currentBtn.image.color);
        }
        CarManager.Instance.currentColor = currentBtn.image.color;
        SoundManager.Instance.PlayAudio("click");
    }

    /// <summary>
    /// Restores the car's initColor in the saved prefs, on the materials and on car.color, and
    /// hides the apply button. currentColor is left as is until UpdateCarColor next runs.
    /// </summary>
    private void OnBtnColorInitClick()
    {
        btnApplyColor.gameObject.SetActive(false);
        PreviewLabs.PlayerPrefs.SetColor(Car.STR_COLOR + CarManager.Instance.currentCar.ID, CarManager.Instance.currentCar.initColor);
        if (playShare.bodyMaterial)
        {
            playShare.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.initColor);
        }
        if (playShare.spoilerMaterial)
        {
            playShare.spoilerMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.initColor);
        }
        CarManager.Instance.currentCar.color = CarManager.Instance.currentCar.initColor;
    }

    /// <summary>
    /// Swatches cost a flat 1000 coins. On success the swatch is unlocked, the previewed colour is
    /// saved and committed, and the paint panel closes as on the back path.
    /// </summary>
    private void OnBtnApplyColorClick()
    {
        if (PlayerManager.Instance.GetCoins(1000))
        {
            // Unlocks the swatch last clicked, then saves and commits the colour that ColorChange
            // put into currentColor.
            CarManager.Instance.currentCar.UnColorLocked(currentcolorid);
            PreviewLabs.PlayerPrefs.SetColor(Car.STR_COLOR + CarManager.Instance.currentCar.ID, CarManager.Instance.currentColor);
            UpdateCoins();
            CarManager.Instance.currentCar.color = CarManager.Instance.currentColor;
            SoundManager.Instance.PlayAudio("paint");
            // UpdateInfo also replays the name and level slide-ins and hides the upgrade panel.
            UpdateInfo(CarManager.Instance.currentCar);
            ShowOrHideColor(false);
            MessageWindow.Instance.ShowMessageTusi("成功");
        }
        else
        {
            // Nothing is unlocked or saved on failure; the previewed colour stays on the model
            // until the panel closes.
            MessageWindow.Instance.ShowMessageTusi("金币不足");
            PanelBase<ShopView>.Instance.ShowShopPanel(2);
        }
    }

    private void OnBtnRateClick()
    {
    }

    private void OnBtnShareClick()
    {
    }

    /// <summary>
    /// Leaves wander and locks it, then requests the leaderboard with the furthest level passed.
    /// </summary>
    private void OnBtnRankClick()
    {
        dragCamera.OutCameraWander();
        dragCamera.CanWander = false;
        GameManager.ShowLeaderboardsRequested(MapManager.Instance.PassMaxLevel(), 1);
    }

    /// <summary>
    /// Passes the player's progress and usage totals, plus how many cars are rated SS, to the
    /// achievements request.
    /// </summary>
    private void OnBtnLevelClick()
    {
        dragCamera.OutCameraWander();
        dragCamera.CanWander = false;
        GameManager.ShowAchievementsRequested(MapManager.Instance.PassMaxLevel(), PlayerManager.Instance.UsedNos, PlayerManager.Instance.Getcoins, PlayerManager.Instance.UsedDia, CarManager.Instance.GetCarNumByCarlevel(CarLevel.SS));
    }

    /// <summary>
    /// Opens settings at once; its interstitial fires 0.6 s later.
    /// </summary>
    private void OnBtnSetClick()
    {
        Debug.Log("打开设置");
        StartCoroutine(ShowAdsOption());
        PanelBase<SetView>.Instance.ShowSeting();
        SoundManager.Instance.PlayAudio("click");
        dragCamera.CanWander = false;
    }

    /// <summary>
    /// Opens the daily sign prompt unconditionally, unlike ShowPanel, which checks canSign.
    /// </summary>
    private void OnBtnShowSignClick()
    {
        PanelBase<MenuView>.Instance.sign.ShowSign();
        SoundManager.Instance.PlayAudio("click");
    }
    #region

    /// <summary>
    /// Writes the balance as plain digits, which keeps the label parseable for UpdateCoinsWithAni.
    /// </summary>
    public void UpdateCoins()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
    }

    /// <summary>
    /// Counts the label up or down from the number it now shows to the current balance over one
    /// second, after waitTime seconds.
    /// </summary>
    public void UpdateCoinsWithAni(float waitTime)
    {
        // Throws FormatException if the label holds anything but an integer, for example before it
        // was first filled.
        int from = int.Parse(txtPlayerCoins.text);
        UIAnimation.Instance.TransFontNum(txtPlayerCoins, from, PlayerManager.Instance.Coins, 1f, waitTime);
    }

    public void UpdateNos()
    {
        txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
    }

    public void UpdateNosWithAni(float waitTime)
    {
        int from = int.Parse(txtPlayerNos.text);
        UIAnimation.Instance.TransFontNum(txtPlayerNos, from, PlayerManager.Instance.Nos, 1f, waitTime);
    }

    public void UpdateTickets()
    {
        txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
    }

    /// <summary>
    /// Same as UpdateCoinsWithAni, for the ticket label.
    /// </summary>
    public void UpdateTicWithAni(float waitTime)
    {
        int from = int.Parse(txtPlayerTickets.text);
        UIAnimation.Instance.TransFontNum(txtPlayerTickets, from, PlayerManager.Instance.Tickets, 1f, waitTime);
    }
    #endregion

    /// <summary>
    /// Replaces the model only, without touching materials or labels. The id is used as an index
    /// into GameContext's prefab list, so car IDs must match that list's order.
    /// </summary>
    public void ShowCar(int id)
    {
        DestroyCar();
        // Instantiates a copy of the prefab's GameObject; the prefab itself is left unchanged.
        GameObject currCar = Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        // Disables the AI driver so the model stands still on display.
        currCar.GetComponent<RCC_AICarController>().enabled = false;
        CurrCarObj = currCar;
        // With worldPositionStays false the model takes CarPos's frame; scale and position are
        // then reset so it sits exactly at the anchor.
        CurrCarObj.transform.SetParent(CarPos, false);
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Moves obj in world space over `time` seconds, stepping once per frame. On the last frame
    /// elapsed/time can go past 1, but Vector3.Lerp clamps t to 0..1, so obj ends exactly at `to`. With
    /// time &lt;= 0 the loop is skipped.
    /// </summary>
    private IEnumerator TransformPos(Transform obj, Vector3 from, Vector3 to, float time, bool hide, bool setParent)
    {
        float elapsed = 0;
        while (elapsed < time)
        {
            yield return 1f;
            elapsed += Time.deltaTime;
            obj.position = Vector3.Lerp(from, to, elapsed / time);
        }
        // Destroys whatever CurrCarObj is at this point, not obj. With both flags set, the old
        // model goes first and obj then becomes the current one.
        if (hide)
        {
            Destroy(CurrCarObj);
        }
        if (setParent)
        {
            CurrCarObj = obj.gameObject;
            // The parent is set with the transform's parent property, which keeps obj's world
            // position, so it stays where the lerp left it.
            CurrCarObj.transform.parent = CarPos;
            moveOK = true;
        }
    }

    /// <summary>
    /// Refreshes every field for car and resets the panel to the info view by hiding the upgrade
    /// and paint panels. The level badge starts one screen width to the left and the name one to
    /// the right, and both slide home in 0.3 s.
    /// </summary>
    public void UpdateInfo(Car car)
    {
        // Offsetting by Screen.width (pixels) in local units only places them far enough off-panel
        // on a canvas whose units match screen pixels.
        imgLevelRct.localPosition = new Vector3(imgLevelPos.x - Screen.width, imgLevelPos.y, imgLevelPos.z);
        txtCarNameRct.localPosition = new Vector3(txtCarNamePos.x + Screen.width, txtCarNamePos.y, txtCarNamePos.z);
        txtCarName.text = GetDisplayName(car.carname);
        txtCarCoin.text = car.price.ToString();
        UIAnimation.Instance.TransformPosition(imgLevelRct, imgLevelRct.localPosition, imgLevelPos, 0.3f, 0);
        UIAnimation.Instance.TransformPosition(txtCarNameRct, txtCarNameRct.localPosition, txtCarNamePos, 0.3f, 0);
        UpdateBasicsCarInfo(car);
        // carRate's enum value is the sprite index; a value past the array's end throws.
        imgLevel.sprite = carLevel[(int)car.carRate];
        imgUp.gameObject.SetActive(false);
        imgColor.gameObject.SetActive(false);
        imgCarInfo.gameObject.SetActive(true);
        // One icon choice for all price icons: the coin sprite for coin-priced cars, the diamond
        // sprite otherwise.
        Sprite sprite = car.CoinsOrDia ? coin : dia;
        for (int i = 0; i < ConisOrDia.Length; i++)
        {
            ConisOrDia[i].sprite = sprite;
        }
        // Lock's setter runs here too, so switching cars shows or hides the lock overlay and map
        // button.
        Lock = car.Locked;
    }

    /// <summary>
    /// Bars divide each stat by a fixed ceiling: speed 400, brake 10000, fuel 50, acceleration
    /// 10000. A car with CurrentMaxSpeed 200 fills the speed bar to 0.5 and shows 300 in the label.
    /// The upgrade panel's current bars copy the main bars, and its next bars use the next-level
    /// values.
    /// </summary>
    public void UpdateBasicsCarInfo(Car car)
    {
        imgSpeed.fillAmount = car.CurrentMaxSpeed / 400f;
        imgBrake.fillAmount = car.CurrentBrake / 10000f;
        imgFuel.fillAmount = car.CurrentFuel / 50f;
        imgAcc.fillAmount = car.CurrentAcc / 10000f;
        imgUpBrake.fillAmount = imgBrake.fillAmount;
        imgUpSpeed.fillAmount = imgSpeed.fillAmount;
        imgUpNos.fillAmount = imgFuel.fillAmount;
        imgUpAcc.fillAmount = imgAcc.fillAmount;
        imgNextAcc.fillAmount = car.NextAcc / 10000f;
        imgNextNos.fillAmount = car.NextFuel / 50f;
        imgNextBrake.fillAmount = car.NextBrake / 10000f;
        imgNextSpeed.fillAmount = car.NextMaxSpeed / 400f;
        // Each upgrade price has its own currency flag, separate from the car's buy currency.
        imgSpeedUpPrice.sprite = car.NextSpeedCoinOrDiamond ? coin : dia;
        imgAccUpPrice.sprite = car.NextAccCoinsOrDiamond ? coin : dia;
        imgBrakeUpPrice.sprite = car.NextBrakeCoinsOrDiamond ? coin : dia;
        imgFuelUpPrice.sprite = car.NextFuelCoinsOrDiamond ? coin : dia;
        // Coin and diamond sprites may differ in size, so each icon is resized to its new sprite.
        imgSpeedUpPrice.SetNativeSize();
        imgAccUpPrice.SetNativeSize();
        imgBrakeUpPrice.SetNativeSize();
        imgFuelUpPrice.SetNativeSize();
        // Speed text is the stored value times 1.5, while the bar uses the raw value, so the label
        // and bar ceiling differ by that factor.
        txtMaxSpeed.text = (car.CurrentMaxSpeed * 1.5f).ToString();//最高速度
        txtMaxFuel.text = car.CurrentFuel.ToString();
        txtBrake.text = car.CurrentBrake.ToString();
        txtAcc.text = car.CurrentAcc.ToString();

        // When a stat is at its maximum, the current value is still shown, but the next value and
        // price become the Max text.
        if (car.SpeedMax == false)
        {


            txtCurrentSpeed.text = (car.CurrentMaxSpeed * 1.5f).ToString();
            txtNextSpeed.text = (car.NextMaxSpeed * 1.5f).ToString();
            txtSpeedUpCoins.text = car.NextSpeedPrice.ToString();
        }
        else
        {
            txtCurrentSpeed.text = (car.CurrentMaxSpeed * 1.5f).ToString();
            txtNextSpeed.text = Max;
            txtSpeedUpCoins.text = Max;

        }

        if (car.BrakeMax == false)
        {
            txtCurrentBrake.text = car.CurrentBrake.ToString();
            txtNextBrake.text = car.NextBrake.ToString();
            txtBrakeUpCoins.text = car.NextBrakePrice.ToString();
        }
        else
        {
            txtCurrentBrake.text = car.CurrentBrake.ToString();
            txtNextBrake.text = Max;
            txtBrakeUpCoins.text = Max;
        }

        if (car.FuelMax == false)
        {
            txtCurrentFuel.text = car.CurrentFuel.ToString();
            txtNextFuel.text = car.NextFuel.ToString();
            txtFuelUpCoins.text = car.NextFuelPrice.ToString();
        }
        else
        {
            txtCurrentFuel.text = car.CurrentFuel.ToString();
            txtNextFuel.text = Max;
            txtFuelUpCoins.text = Max;
        }

        if (car.AccMax == false)
        {
            txtCurrentAcc.text = car.CurrentAcc.ToString();
            txtNextAcc.text = car.NextAcc.ToString();
            txtAccUpCoins.text = car.NextAccPrice.ToString();
        }
        else
        {
            txtCurrentAcc.text = car.CurrentAcc.ToString();
            txtNextAcc.text = Max;
            txtAccUpCoins.text = Max;
        }
    }

    /// <summary>
    /// Leaves CurrCarObj null so later calls do nothing; playShare keeps its old reference until
    /// the next ShowCar(id, car).
    /// </summary>
    public void DestroyCar()
    {
        if (null != CurrCarObj)
        {
            Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }

    /// <summary>
    /// imgColorlocked[i] is shown when colorLockeds[i] is true, so colorLockeds must be at least
    /// as long as imgColorlocked.
    /// </summary>
    public void ShowOrHideColor(bool show)
    {
        // Hiding restores the map and switch buttons.
        if (!show)
        {
            imgColorGL.gameObject.SetActive(false);

            imgColor.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);
            btnPreCar.gameObject.SetActive(true);
            btnNextCar.gameObject.SetActive(true);
        }
        else
        {
            btnPreCar.gameObject.SetActive(false);
            btnNextCar.gameObject.SetActive(false);
            imgColorGL.gameObject.SetActive(true);

            imgColor.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(false);
            // Each lock badge is refreshed on every open, so swatches unlocked by
            // OnBtnApplyColorClick lose their badge the next time.
            for (int i = 0; i < imgColorlocked.Length; i++)
            {
                imgColorlocked[i].gameObject.SetActive(CarManager.Instance.currentCar.colorLockeds[i]);
            }
        }
        // Wander is always the opposite of the panel state, whichever branch runs.
        dragCamera.CanWander = !show;
    }

    /// <summary>
    /// Starting a coroutine by name looks up an IEnumerator method called UpdateSignTime on this
    /// behaviour.
    /// </summary>
    public void StartUpdateSignTime()
    {
        StartCoroutine("UpdateSignTime");
    }

    /// <summary>
    /// Refuses locked or maxed cars with a toast. Otherwise it charges NextSpeedPrice in the
    /// currency NextSpeedCoinOrDiamond picks, raises SpeedLevel by one and refreshes the bars and
    /// the matching balance. A failed charge changes no level and shows the same two dialogs as
    /// OnBtnBuyCar.
    /// </summary>
    private void UpSpeed()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessageTusi("锁定");
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }
        if (CarManager.Instance.currentCar.SpeedMax)
        {
            MessageWindow.Instance.ShowMessageTusi("最高等级");
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }

        if (CarManager.Instance.currentCar.NextSpeedCoinOrDiamond)
        {
            if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.NextSpeedPrice))
            {
                // The level is raised before the labels refresh, so the Next* values shown are
                // those of the following level.
                CarManager.Instance.currentCar.SpeedLevel++;
                int level = CarManager.Instance.currentCar.SpeedLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                // Reads the level after the increment: going from level 3 to 4, the toast shows 3
                // then 4.
                MessageWindow.Instance.ShowMessageTusi(string.Format("升级成功 {0}级到{1}级", level - 1, level));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                if (EvneTixManager.WindowSwitch)
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想通过观看广告获取金币吗?", "金币"), () =>
                    {
                        EvneTixManager.InterstitialAd_Buy();
                    });
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想购买?", "金币"), () =>
                    {
                        PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    });
                }

                SoundManager.Instance.PlayAudio("wrong");
            }
        }
        else
        {
            if (PlayerManager.Instance.GetTickets(CarManager.Instance.currentCar.NextSpeedPrice))
            {
                CarManager.Instance.currentCar.SpeedLevel++;
                int level = CarManager.Instance.currentCar.SpeedLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                MessageWindow.Instance.ShowMessageTusi(string.Format("升级成功 {0}级到{1}级", level - 1, level));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                if (EvneTixManager.WindowSwitch)
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想通过观看广告获取钻石吗?", "钻石"), () =>
                    {
                        EvneTixManager.InterstitialAd_Buy();
                    });
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想购买?", "钻石"), () =>
                    {
                        PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    });
                }

                SoundManager.Instance.PlayAudio("wrong");
            }
        }
    }

    /// <summary>
    /// Same flow as UpSpeed, for the brake stat, using BrakeMax, NextBrakePrice,
    /// NextBrakeCoinsOrDiamond and BrakeLevel.
    /// </summary>
    private void UpBrake()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessageTusi("锁定");
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }
        if (CarManager.Instance.currentCar.BrakeMax)
        {
            MessageWindow.Instance.ShowMessageTusi("最高等级");
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }
        if (CarManager.Instance.currentCar.NextBrakeCoinsOrDiamond)
        {
            if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.NextBrakePrice))
            {
                CarManager.Instance.currentCar.BrakeLevel++;
                int level = CarManager.Instance.currentCar.BrakeLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessageTusi(string.Format("升级成功 {0}级到{1}级", level - 1, level));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                if (EvneTixManager.WindowSwitch)
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想通过观看广告获取金币吗?", "金币"), () =>
                    {
                        EvneTixManager.InterstitialAd_Buy();
                    });
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想购买?", "金币"), () =>
                    {
                        PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    });
                }

                SoundManager.Instance.PlayAudio("wrong");
            }
        }
        else
        {
            if (PlayerManager.Instance.GetTickets(CarManager.Instance.currentCar.NextBrakePrice))
            {
                CarManager.Instance.currentCar.BrakeLevel++;
                int level = CarManager.Instance.currentCar.BrakeLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                MessageWindow.Instance.ShowMessageTusi(string.Format("升级成功 {0}级到{1}级", level - 1, level));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                if (EvneTixManager.WindowSwitch)
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想通过观看广告获取钻石吗?", "钻石"), () =>
                    {
                        EvneTixManager.InterstitialAd_Buy();
                    });
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想购买?", "钻石"), () =>
                    {
                        PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    });
                }

                SoundManager.Instance.PlayAudio("wrong");
            }
        }
    }

    /// <summary>
    /// Same flow as UpSpeed, for the fuel stat, using FuelMax, NextFuelPrice,
    /// NextFuelCoinsOrDiamond and FuelLevel.
    /// </summary>
    private void UpFuel()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessageTusi("锁定");
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }
        if (CarManager.Instance.currentCar.FuelMax)
        {
            MessageWindow.Instance.ShowMessageTusi("最高等级");
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }
        if (CarManager.Instance.currentCar.NextFuelCoinsOrDiamond)
        {
            if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.NextFuelPrice))
            {
                CarManager.Instance.currentCar.FuelLevel++;
                int level = CarManager.Instance.currentCar.FuelLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessageTusi(string.Format("升级成功 {0}级到{1}级", level - 1, level));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                if (EvneTixManager.WindowSwitch)
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想通过观看广告获取金币吗?", "金币"), () =>
                    {
                        EvneTixManager.InterstitialAd_Buy();
                    });
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想购买?", "金币"), () =>
                    {
                        PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    });
                }

                SoundManager.Instance.PlayAudio("wrong");
            }
        }
        else
        {
            if (PlayerManager.Instance.GetTickets(CarManager.Instance.currentCar.NextFuelPrice))
            {
                CarManager.Instance.currentCar.FuelLevel++;
                int level = CarManager.Instance.currentCar.FuelLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                MessageWindow.Instance.ShowMessageTusi(string.Format("升级成功 {0}级到{1}级", level - 1, level));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                if (EvneTixManager.WindowSwitch)
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想通过观看广告获取钻石吗?", "钻石"), () =>
                    {
                        EvneTixManager.InterstitialAd_Buy();
                    });
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想购买?", "钻石"), () =>
                    {
                        PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    });
                }

                SoundManager.Instance.PlayAudio("wrong");
            }
        }
    }

    /// <summary>
    /// Same flow as UpSpeed. NextAccPrice is charged in whichever currency NextAccCoinsOrDiamond
    /// selects.
    /// </summary>
    private void UpAcc()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessageTusi("锁定");
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }
        if (CarManager.Instance.currentCar.AccMax)
        {
            MessageWindow.Instance.ShowMessageTusi("最高等级");
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }
        if (CarManager.Instance.currentCar.NextAccCoinsOrDiamond)
        {
            if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.NextAccPrice))
            {
                CarManager.Instance.currentCar.AccLevel++;
                int level = CarManager.Instance.currentCar.AccLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessageTusi(string.Format("升级成功 {0}级到{1}级", level - 1, level));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                if (EvneTixManager.WindowSwitch)
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想通过观看广告获取金币吗?", "金币"), () =>
                    {
                        EvneTixManager.InterstitialAd_Buy();
                    });
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想购买?", "金币"), () =>
                    {
                        PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    });
                }

                SoundManager.Instance.PlayAudio("wrong");
            }
        }
        else
        {
            if (PlayerManager.Instance.GetTickets(CarManager.Instance.currentCar.NextAccPrice))
            {
                CarManager.Instance.currentCar.AccLevel++;
                int level = CarManager.Instance.currentCar.AccLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                MessageWindow.Instance.ShowMessageTusi(string.Format("升级成功 {0}级到{1}级", level - 1, level));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                if (EvneTixManager.WindowSwitch)
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想通过观看广告获取钻石吗?", "钻石"), () =>
                    {
                        EvneTixManager.InterstitialAd_Buy();
                    });
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTangKuang(string.Format("{0}不足, 你想购买?", "钻石"), () =>
                    {
                        PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    });
                }
                SoundManager.Instance.PlayAudio("wrong");
            }
        }
    }

    /// <summary>
    /// Full car switch: spawn the model, take its PlayShare and give it the environment cubemap,
    /// align currentColor with the car's stored colour, tint the model and refill all labels. The
    /// prefab must carry a PlayShare component.
    /// </summary>
    private void ShowCar(int id, Car carInfo)
    {
        ShowCar(id);
        playShare = CurrCarObj.GetComponent<PlayShare>();
        playShare.SetCubeMap(cheku);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;  //显示第一辆时候能返回正确color
        // scr is tinted with the car's stored colour, not a previewed one.
        scr.SetColor(CarManager.Instance.currentColor);
        UpdateCarColor();
        UpdateInfo(carInfo);
    }

    private void ShowNextCar()
    {
        // Arguments are evaluated left to right, so currentCar is read after GetNextCar returns,
        // and the Car passed is whatever currentCar holds at that moment.
        ShowCar(CarManager.Instance.GetNextCar().ID, CarManager.Instance.currentCar);
        // Sets again what ShowCar(id, car) already set, from currentCar as it stands after the
        // call.
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    private void ShowPreCar()
    {
        ShowCar(CarManager.Instance.GetPreCar().ID, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    /// <summary>
    /// Paints both materials with the car's stored colour and drops any previewed colour by
    /// resetting currentColor to it. Needs playShare from a prior ShowCar(id, car).
    /// </summary>
    public void UpdateCarColor()
    {
        if (playShare.bodyMaterial)
        {
            playShare.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.color);
        }
        if (playShare.spoilerMaterial)
        {
            playShare.spoilerMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.color);
        }
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    /// <summary>
    /// Clears every overlay so only the car and camera controls stay visible.
    /// </summary>
    public void EnterCameraWander()
    {
        CarnameAndrate.gameObject.SetActive(false);
        btnShowSpecial.gameObject.SetActive(false);
        btnColor.gameObject.SetActive(false);
        btnUp.gameObject.SetActive(false);
        btnRate.gameObject.SetActive(false);
        btnShare.gameObject.SetActive(false);
        imgCarInfo.gameObject.SetActive(false);
        btnPreCar.gameObject.SetActive(false);
        btnNextCar.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(false);
        btnGetFree.gameObject.SetActive(false);
        // Moving the drag area to the last sibling draws it above the other panel UI and lets it
        // catch pointer input first.
        dragCamera.gameObject.GetComponent<RectTransform>().SetAsLastSibling();
    }

    /// <summary>
    /// Brings back the regular car-view controls, leaving rate, share and get-free hidden.
    /// </summary>
    public void ExitCameraWander()
    {
        CarnameAndrate.gameObject.SetActive(true);

        if (!PlayerManager.Instance.CheckForHave(18))
        {
            btnShowSpecial.gameObject.SetActive(false);
        }
        else
        {
            btnShowSpecial.gameObject.SetActive(false);
        }
        btnColor.gameObject.SetActive(true);
        btnUp.gameObject.SetActive(true);
        btnRate.gameObject.SetActive(false);
        btnShare.gameObject.SetActive(false);
        imgCarInfo.gameObject.SetActive(true);
        btnPreCar.gameObject.SetActive(true);
        btnNextCar.gameObject.SetActive(true);
        btnNext.gameObject.SetActive(true);
        btnGetFree.gameObject.SetActive(false);
        // Sending the drag area back to the first sibling puts it behind the panel's buttons
        // again.
        dragCamera.gameObject.GetComponent<RectTransform>().SetAsFirstSibling();
    }

    /// <summary>
    /// Hides the optional buttons; ShowPanel calls it again each time, so any earlier reveal is
    /// undone.
    /// </summary>
    private void HideUI()
    {
        btnLevel.gameObject.SetActive(false);
        btnShare.gameObject.SetActive(false);
        btnRank.gameObject.SetActive(false);
        btnGetFree.gameObject.SetActive(false);
        btnShowSpecial.gameObject.SetActive(false);
        btnRate.gameObject.SetActive(false);

        btnColorInit.GetComponentInChildren<Text>().text = "默认";
    }

    /// <summary>
    /// Maps the listed internal car names to their display names and returns null for any other
    /// name.
    /// </summary>
    private string GetDisplayName(string carname)
    {
        string displayName = null;
        if (carname == "Freque")
        {
            displayName = "弗雷克";
        }
        else if (carname == "Twilight Baron")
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

    /// <summary>
    /// Replaces known English labels with their translations on every RectTransform named "Text"
    /// under the panel. Only active objects are found, which is why OnBtnShowUpClick runs it again.
    /// A label already translated no longer matches, so repeated runs change nothing.
    /// </summary>
    private void ChangeUI()
    {
        // Without includeInactive, GetComponentsInChildren skips objects that are inactive at call
        // time.
        var texts = UIGameObject.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < texts.Length; i++)
        {



            {
                // Any object named "Text" must carry a Text component, or GetComponent returns
                // null and reading .text throws.
                if (texts[i].gameObject.name == "Text" && texts[i].GetComponent<Text>().text == "UNLOCK")
                {
                    texts[i].GetComponent<Text>().text = "未解锁";
                }
                if (texts[i].gameObject.name == "Text" && texts[i].GetComponent<Text>().text == "ACC")
                {
                    texts[i].GetComponent<Text>().text = "加速";
                }
                if (texts[i].gameObject.name == "Text" && texts[i].GetComponent<Text>().text == "TOP SPD")
                {
                    texts[i].GetComponent<Text>().text = "最高速度";
                } 
                if (texts[i].gameObject.name == "Text" && texts[i].GetComponent<Text>().text == "FEUL")
                {
                    texts[i].GetComponent<Text>().text = "燃料";
                } 
                if (texts[i].gameObject.name == "Text" && texts[i].GetComponent<Text>().text == "BRAKE")
                {
                    texts[i].GetComponent<Text>().text = "刹车";
                } 
                if (texts[i].gameObject.name == "Text" && texts[i].GetComponent<Text>().text == "SPD")
                {
                    texts[i].GetComponent<Text>().text = "速度";
                } 
                if (texts[i].gameObject.name == "Text" && texts[i].GetComponent<Text>().text == "FULL")
                {
                    texts[i].GetComponent<Text>().text = "充满";
                } 
            }
        }
    }

    /// <summary>
    /// Upgrade-panel interstitial, one second after opening.
    /// </summary>
    private IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(1f);

        EvneTixManager.InterstitialAd_Up();
    }

    /// <summary>
    /// Animates all three balance labels from the values they show to the current totals, each over
    /// one second after waitTime; all three labels must hold integer text.
    /// </summary>
    public void UpdateTopTextWithAni(float waitTime = 0f)
    {
        int fromCoins = int.Parse(txtPlayerCoins.text);
        int fromTickets = int.Parse(txtPlayerTickets.text);
        int fromNos = int.Parse(txtPlayerNos.text);
        UIAnimation.Instance.TransFontNum(txtPlayerCoins, fromCoins, PlayerManager.Instance.Coins, 1f, waitTime);
        UIAnimation.Instance.TransFontNum(txtPlayerTickets, fromTickets, PlayerManager.Instance.Tickets, 1f, waitTime);
        UIAnimation.Instance.TransFontNum(txtPlayerNos, fromNos, PlayerManager.Instance.Nos, 1f, waitTime);
    }

    /// <summary>
    /// Paint-panel interstitial, one second after the paint button is pressed.
    /// </summary>
    private IEnumerator ShowAdsPenqi()
    {
        yield return new WaitForSeconds(1f);

        EvneTixManager.ShowInterstitialAd_Penqi();
    }

    /// <summary>
    /// Settings interstitial, 0.6 s after the settings button is pressed.
    /// </summary>
    private IEnumerator ShowAdsOption()
    {
        yield return new WaitForSeconds(0.6f);

        EvneTixManager.ShowInterstitialAd_Option();
    }

    /// <summary>
    /// After the wait, "UpState" and "ShopClick" pick which interstitial to show; any other type
    /// shows none.
    /// </summary>
    private IEnumerator DelayShowUpState(float time, string type)
    {
        yield return new WaitForSeconds(time);
        if (type == "UpState")
        {
            EvneTixManager.ShowInterstitialAd_UpState();
        }
        else if (type == "ShopClick")
        {
            EvneTixManager.ShowInterstitialAd_ShopClick();
        }
    }

    /// <summary>
    /// Image for the OnGUI coin-box button; filled by LoadTexture when not set in the inspector.
    /// </summary>
    public Texture CoinBoxButton;

    /// <summary>
    /// WWW reads the file from StreamingAssets; on an error the texture stays unassigned and only
    /// the log is skipped.
    /// </summary>
    private IEnumerator LoadTexture(string path)
    {
        WWW www = new WWW(path);
        yield return www;
        // An empty error string is the success case; www is never null here since it was created
        // above.
        if (null != www && string.IsNullOrEmpty(www.error))
        {
            CoinBoxButton = www.texture;
            Debug.Log("获取礼包图片");
        }
        // The request is always done after the yield, so it is disposed on both success and
        // failure.
        if (www.isDone)
        {
            www.Dispose();
        }
    }

    /// <summary>
    /// Immediate-mode GUI button drawn on top of the panel while IsShowButton is set. OnGUI runs
    /// several times a frame, but GUI.Button reports a click only once.
    /// </summary>
    private void OnGUI()
    {
        if (IsShowButton)
        {
            // Anchored 280 px from the right edge and 100 px above a third of the screen height:
            // on 1920×1080 it sits at x 1640, y 260, sized 150 by 130.
            Vector3 pos = new Vector3(Screen.width - 280f, Screen.height / 3f - 100f, 0);
            GUI.color = Color.white;
            GUI.backgroundColor = Color.clear;
            // A clear background draws only the texture, without the default button frame.
            if (GUI.Button(new Rect(pos.x, pos.y, 150, 130), CoinBoxButton))
            {
                Debug.Log("点击金币礼包");
                // Besides the box ad below, a shop-click interstitial is also scheduled two
                // seconds later.
                StartCoroutine(DelayShowUpState(2, "ShopClick"));
                Debug.Log("观看金币礼包广告");
                // adstype is 1 while the box ad runs and is reset to 0 only on success; after a
                // failed ad it stays 1.
                EvneTixManager.adstype = 1;
                // Coins are granted only when the callback reports success.
                EvneTixManager.ShowInterstitialAd_ShopBox((success) =>
                {
                    if (success)
                    {
                        PlayerManager.Instance.RandomGetCoins();
                        EvneTixManager.adstype = 0;
                    }
                });
            }
        }
    }
}
