/*
 * Drives the shop panel. Awake wires the tab, back, rank and achievement buttons, localizes the
 * captions and creates an ad-count label. ShowShopPanel opens the panel on one of four pages and
 * hides the map and car views, and HidePanel reverses that and brings back the banner ad. Start
 * instantiates every good into its page parent and sizes those parents. OnGUI draws a reward-ad
 * button while the panel is open, and a successful ad adds tickets and one to the view count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using EvneTix;
using EvneTix.ChannelSDK.Common;
using System;

public class ShopView : PanelBase<ShopView>
{
    #region Data
    public Button btnBack;

    public Button btnGetFree;//共用免费金币按钮

    public Button btnShowGift;//礼包页的按钮
    public Button btnShowDiamond;//钻石页的按钮
    public Button btnShowNos;//氮气页的按钮
    public Button btnShowCoins;//金币页的按钮
    #region 成就排行按钮
    public Button btnLevel;//显示成就
    public Button btnRank;//显示排行榜
    #endregion

    public Button btnCancel;
    public Button btnBuy;

    public Image imgShopNos;//氮气页面图
    public Image imgShopCoins;//金币页面图
    public Image imgShopGift;//礼包页面图
    public Image imgShopDiamond;//钻石页面图
    public Image imgCarGift;

    public Text txtPlayerTickets;
    public Text txtPlayerCoins;
    public Text txtPlayerNos;
    public Sprite selected;
    public Sprite noselect;

    public Sprite coin;
    public Sprite diamond;
    public Sprite nos;

    [Header("0 金币页码  1钻石页码   2氮气页码  3礼包页码")]
    public RectTransform[] GoodParent;

    public Sprite[] coins;
    public Sprite[] diamonds;
    public Sprite[] gifts;
    public Sprite[] noss;

    /// <summary>
    /// Prefab cloned once per good in Start.
    /// </summary>
    public GoodMono item;

    public GameObject CarPos;

    #region OnGUI Buttons
    public Texture AdsButton;
    /// <summary>
    /// Set true by ShowShopPanel and false by HidePanel, and gates the OnGUI ad button;
    /// ShowShopNosPanel leaves it unchanged.
    /// </summary>
    private bool IsShowButton;


    #endregion

    /// <summary>
    /// Filled in Start with every instantiated good, in index order.
    /// </summary>
    public List<GoodMono> gms = new List<GoodMono>();

    /// <summary>
    /// Replaced in Awake by CreateText with a clone of the tickets label, so any value set in the
    /// Inspector is overwritten.
    /// </summary>
    public Text AdsNumber;
    #endregion

    #region 初始化
    public override void Awake()
    {
        base.Awake();
        // The banner stays closed while the shop is up and is shown again in HidePanel.
        EvneTixManager.CloseBannerAds();
        ChangeUI();//修改文字
        // Must run before ShowShopPanel, which dereferences AdsNumber.
        CreateText();//创建广告显示
        if (AdsButton == null)//加载资源文件里的AdsButton.png
        {
            // Loads the file only when no texture was assigned in the Inspector; until the
            // coroutine finishes, the OnGUI button has no image.
            StartCoroutine(LoadTexture(Application.streamingAssetsPath + "/AdsButton.png"));
        }
        RegisterBtn(btnBack, HidePanel);//返回按钮
        //显示界面
        RegisterBtn(btnShowGift, () => { SoundManager.Instance.PlayAudio("click"); ShowGift(); });
        RegisterBtn(btnShowDiamond, () => { SoundManager.Instance.PlayAudio("click"); ShowDiamond(); });
        RegisterBtn(btnShowCoins, () => { SoundManager.Instance.PlayAudio("click"); ShowCoins(); });
        RegisterBtn(btnShowNos, () => { SoundManager.Instance.PlayAudio("click");ShowNos(); });
        //看广告返回金币
        RegisterBtn(btnGetFree, OnBtnGetFreeCoinsClick);

        #region 关闭汽车礼包
        btnCancel.onClick.AddListener(delegate 
        {
            // Closing the car gift popup only hides it; nothing is bought.
            imgCarGift.gameObject.SetActive(false);
            SoundManager.Instance.PlayAudio("confirm");
        });
        #endregion

        RegisterBtn(btnRank, OnBtnRankClick);
        RegisterBtn(btnLevel, OnBtnLevelClick);
    }
    #endregion

    #region 免费金币
    private void OnBtnGetFreeCoinsClick()
    {
        // Only records the reward type in GameMgr; this handler starts no ad.
        GameMgr.adGetType = AdGetType.Coins;
    }
    #endregion


    #region 显示相应的商店界面
    #region 打开商店
    /// <summary>
    /// i picks the page: 0 diamond, 1 gift, 2 coins, 3 nitro. Any other value leaves the page
    /// images as they were.
    /// </summary>
    public void ShowShopPanel(int i)
    {
        Debug.LogError("ShowShopPanel");
        UIGameObject.SetActive(true);
        imgCarGift.gameObject.SetActive(false);
        UpdateTopTexts();
        // Turns on the OnGUI ad button for as long as the panel stays open.
        IsShowButton = true;
        UpdateAdsNumberText();//更新广告数量
        AdsNumber.gameObject.SetActive(true);//显示广告次数
        CarPos.SetActive(false);
        PanelBase<MapView>.Instance.HidePanel();//隐藏主页
        PanelBase<CarsView>.Instance.HidePanel();//隐藏汽车选择器

        switch (i)
        {
            case 0:
                ShowDiamond();//钻石
                break;
            case 1:
                ShowGift();//礼包
                break;
            case 2:
                ShowCoins();//金币
                break;
            case 3:
                ShowNos();//氮气
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Unlike ShowShopPanel, this leaves the car gift popup, the ad-count label and the OnGUI
    /// button state untouched.
    /// </summary>
    public void ShowShopNosPanel()
    {
        UIGameObject.SetActive(true);
        UpdateTopTexts();
        ShowNos();
        CarPos.SetActive(false);
        PanelBase<MapView>.Instance.HidePanel();//隐藏主页
        PanelBase<CarsView>.Instance.HidePanel();//隐藏汽车选择器
        ChangeUI();
    }
    #endregion

    #region 关闭商店
    /// <summary>
    /// 关闭商店
    /// </summary>
    /// 
    public void HidePanel()
    {
        EvneTixManager.ShowBannerAds();
        SoundManager.Instance.PlayAudio("click");
        UIGameObject.SetActive(false);
        CarPos.SetActive(true);
        // Only the car selector is shown again; the map view hidden on open is not restored here.
        PanelBase<CarsView>.Instance.ShowPanel();//显示汽车选择器
        IsShowButton = false;
        AdsNumber.gameObject.SetActive(false);//关闭广告次数
    }
    #endregion

    #region 更新金币
    public void UpdateTopTexts()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
    }

    /// <summary>
    /// Each animation starts from the number currently shown and ends at the PlayerManager value,
    /// so the texts must hold plain integers or int.Parse throws. Example: shown coins 120 and
    /// Coins now 220 animates from 120 to 220.
    /// </summary>
    public void UpdateTopTextWithAni(float waitTime = 0f)
    {
        //金币动画显示   
        int startnum_coin = int.Parse(txtPlayerCoins.text);
        int startnum_dia = int.Parse(txtPlayerTickets.text);
        int startnum_nos = int.Parse(txtPlayerNos.text);

        UIAnimation.Instance.TransFontNum(txtPlayerCoins, startnum_coin, PlayerManager.Instance.Coins, 1, waitTime);
        UIAnimation.Instance.TransFontNum(txtPlayerTickets, startnum_dia, PlayerManager.Instance.Tickets, 1, waitTime);
        UIAnimation.Instance.TransFontNum(txtPlayerNos, startnum_nos, PlayerManager.Instance.Nos, 1, waitTime);
    }

    /// <summary>
    /// Runs in Awake and on every page change. It hides the free-coins, level, rank, diamond and
    /// gift buttons, turns the English captions into Chinese, and hides the discount, cost and
    /// gift-name texts.
    /// </summary>
    private void ChangeUI()
    {
        btnGetFree.gameObject.SetActive(false);
        btnLevel.gameObject.SetActive(false);
        btnRank.gameObject.SetActive(false);
        btnShowDiamond.gameObject.SetActive(false);
        btnShowGift.gameObject.SetActive(false);

        // GetComponentsInChildren skips inactive objects by default, so texts under hidden pages
        // are only reached by a later call, after their page is shown.
        var childTrans = UIGameObject.transform.GetComponentsInChildren<RectTransform>();//取出文本
        for (int i = 0; i < childTrans.Length; i++)
        {
            // Only objects named exactly "Text" that still hold the English word are changed, so
            // repeated calls change nothing further.
            if (childTrans[i].gameObject.name == "Text" && childTrans[i].GetComponent<Text>().text == "Coin")
            {
                childTrans[i].GetComponent<Text>().text = "金币";
                continue;
            }
            if (childTrans[i].gameObject.name == "Text" && childTrans[i].GetComponent<Text>().text == "Diamond")
            {
                childTrans[i].GetComponent<Text>().text = "钻石";
                continue;
            }
            if (childTrans[i].gameObject.name == "Text" && childTrans[i].GetComponent<Text>().text == "N2O")
            {
                childTrans[i].GetComponent<Text>().text = "氮气";
                continue;
            }
            if (childTrans[i].gameObject.name == "Text" && childTrans[i].GetComponent<Text>().text == "Gift")
            {
                childTrans[i].GetComponent<Text>().text = "礼包";
                continue;
            }
            if (childTrans[i].gameObject.name == "txtdiscount")
            {
                childTrans[i].gameObject.SetActive(false);
                continue;
            }
            if (childTrans[i].gameObject.name == "txtcost")
            {
                childTrans[i].gameObject.SetActive(false);
                continue;
            }
            if (childTrans[i].gameObject.name == "txtGiftname")
            {
                childTrans[i].gameObject.SetActive(false);
                continue;
            }
        }
    }

    #endregion
    #endregion

    #region 显示礼包
    /// <summary>
    /// 显示礼包
    /// </summary>
    void ShowGift()
    {
        // Each Show method activates one page image and gives its tab button the selected sprite,
        // and the other three get noselect.
        imgShopGift.gameObject.SetActive(true);
        imgShopDiamond.gameObject.SetActive(false);
        imgShopNos.gameObject.SetActive(false);
        imgShopCoins.gameObject.SetActive(false);
        btnShowDiamond.image.sprite = noselect;
        btnShowNos.image.sprite = noselect;
        btnShowCoins.image.sprite = noselect;
        btnShowGift.image.sprite = selected;
        ChangeUI();
    }
    #endregion

    #region 显示金币页面
    void ShowCoins()
    {
        imgShopGift.gameObject.SetActive(false);
        imgShopDiamond.gameObject.SetActive(false);
        imgShopNos.gameObject.SetActive(false);
        imgShopCoins.gameObject.SetActive(true);
        btnShowDiamond.image.sprite = noselect;
        btnShowNos.image.sprite = noselect;
        btnShowCoins.image.sprite = selected;
        btnShowGift.image.sprite = noselect;
        ChangeUI();
    }
    #endregion

    #region 显示钻石界面
    void ShowDiamond()
    {
        imgShopGift.gameObject.SetActive(false);
        imgShopDiamond.gameObject.SetActive(true);
        imgShopNos.gameObject.SetActive(false);
        imgShopCoins.gameObject.SetActive(false);
        btnShowGift.image.sprite = noselect;
        btnShowNos.image.sprite = noselect;
        btnShowCoins.image.sprite = noselect;
        btnShowDiamond.image.sprite = selected;
        ChangeUI();
    }
    #endregion

    #region 显示氮气
    void ShowNos()
    {
        imgShopGift.gameObject.SetActive(false);
        imgShopDiamond.gameObject.SetActive(false);
        imgShopNos.gameObject.SetActive(true);
        imgShopCoins.gameObject.SetActive(false);

        btnShowDiamond.image.sprite = noselect;
        btnShowNos.image.sprite = selected;
        btnShowCoins.image.sprite = noselect;
        btnShowGift.image.sprite = noselect;
        ChangeUI();
    }
    #endregion

    #region Rank排行
    private void OnBtnRankClick()
    {
        // Passes the highest passed level and a fixed 1 to the leaderboard request.
        GameManager.ShowLeaderboardsRequested(MapManager.Instance.PassMaxLevel(), 1);
    }
    #endregion

    #region Level成就
    private void OnBtnLevelClick()
    {
        // Sends PassMaxLevel, UsedNos, Getcoins, UsedDia and the count of CarLevel.SS cars.
        GameManager.ShowAchievementsRequested(MapManager.Instance.PassMaxLevel(), PlayerManager.Instance.UsedNos, PlayerManager.Instance.Getcoins,PlayerManager.Instance.UsedDia,CarManager.Instance.GetCarNumByCarlevel(CarLevel.SS));
    }
    #endregion

    #region 礼包初始化
    /// <summary>
    /// 父层长度是是显示长度的两倍，在屏幕右侧排除
    /// 初始化礼包父层数量，根据礼包数量来决定，将礼包父层长度赋值，父层等于显示长度的两倍
    /// 延时一帧 处理父层长度 防止 GoodMono中无法获取到父层的长度而抛出异常
    /// </summary>
    /// <returns></returns>
    private IEnumerator Start()
    {
        // A float yield is not a delay in seconds; Unity resumes on the next frame.
        yield return 1f;
        for (int i = 0; i < GameDataGet.Instance.GoodNum; i++)
        {
            GoodMono gm = Instantiate(item);
            gm.Init(i, GoodParent);
            gms.Add(gm);
            // Only a good named super.gift is wired to btnBuy, and a click both requests it and
            // hides the car gift popup. Each good with that name adds its own pair of listeners.
            if (gm.GoodName == "super.gift")
            {
                btnBuy.onClick.AddListener(gm.Request);
                btnBuy.onClick.AddListener(SpecialCar);
            }
        }
        for (int i = 0; i < GoodParent.Length; i++)//初始化父层长度
        {
            GoodMono[] goods = GoodParent[i].GetComponentsInChildren<GoodMono>(true);//取出商品子物体的数量
            // The width counts all goods, inactive ones included. Example: 6 goods give 6 * 188.1
            // / 2 = 564.3, and the height is always 334.2.
            GoodParent[i].sizeDelta = new Vector2(goods.Length * 188.1f / 2, 334.2f);
        }
    }
    #endregion

    #region 云购物
    public void ShopDiaTranCoin(int dia, Action action)
    {
        // Spends dia tickets through PlayerManager.GetTickets; action runs only on success and
        // before the counters refresh, so currency it grants shows at once.
        if (PlayerManager.Instance.GetTickets(dia))//能钻石购买,因为这里等方法执行完毕才会返回结果，所以可以直接执行下方的判定
        {
            action();
            txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
            txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
            txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        }
        else
        {
            // On failure, action is not run and the displayed counters stay as they are.
            MessageWindow.Instance.ShowMessageTusi("钻石不足");
            SoundManager.Instance.PlayAudio("wrong");
        }
    }
    #endregion

    #region 购买特别车关闭界面
    private void SpecialCar()
    {
        imgCarGift.gameObject.SetActive(false);
    }
    #endregion

    private void OnGUI()
    {
        if (IsShowButton)
        {
            // Fixed pixel placement: x = width - 280, y = a third of the height minus 80, size
            // 199x70. Example: at 1920x1080 the button sits at (1640, 280).
            Vector3 pos = new Vector3(Screen.width - 280, Screen.height / 3f - 80, 0);

            GUI.color = Color.white;
            GUI.backgroundColor = Color.black;
            if (GUI.Button(new Rect(pos.x, pos.y, 199, 70), AdsButton))
            {
                Debug.LogError("adsButton");
                // adstype is set to 2 before the ad and checked in the callback, so the reward
                // applies only if it still holds 2. It is reset to 0 only after a successful ad.
                EvneTixManager.adstype = 2;
                EvneTixManager.ShowInterstitialAd_ShopBox(_success =>
                {
                    if (_success)
                    {
                        if(EvneTixManager.adstype == 2)
                        {
                            Debug.LogError("FreeGetCoin");
                            // Each successful view adds one to the ad count and grants 100
                            // tickets.
                            PlayerManager.Instance.AddAdsNumber(1);
                            PlayerManager.Instance.FreeGetTickets(100);
                        }
                        EvneTixManager.adstype = 0;
                    }
                });
            }
        }
    }

    private IEnumerator LoadTexture(string path)
    {
        // Reads AdsButton.png from StreamingAssets; if the request reports an error, AdsButton
        // stays as it was.
        WWW www = new WWW(path);

        yield return www;

        if (www != null && string.IsNullOrEmpty(www.error))
        {
            AdsButton = www.texture;
            Debug.Log("获取图片");
        }
        if (www.isDone)
        {
            // The request is released once finished, after its texture has been taken.
            www.Dispose();
        }
    }

    #region 显示文字内容
    private void CreateText()
    {
        // Clones the tickets label so the ad count inherits its font and styling.
        AdsNumber = Instantiate(txtPlayerTickets);
        // localPosition is set after reparenting, so the 30-unit downward offset is relative to
        // the tickets label's parent.
        AdsNumber.transform.parent = txtPlayerTickets.transform.parent;
        AdsNumber.transform.localPosition = new Vector3(txtPlayerTickets.transform.localPosition.x, txtPlayerTickets.transform.localPosition.y - 30);
        AdsNumber.transform.localScale = txtPlayerTickets.transform.localScale;
        AdsNumber.gameObject.SetActive(false);
    }
    public void UpdateAdsNumberText()
    {
        // Reads the current count from PlayerManager; call it again after views to keep the label
        // current.
        AdsNumber.text = $"观看视频次数: {PlayerManager.Instance.AdsNumber}";
    }
    #endregion
}
