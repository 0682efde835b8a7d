/*
 * Drives the in-race pause panel, which doubles as a nitro offer. ShowPanel and ShowGetNos both
 * open it and call GameMgr.GamePause(false). OnBtnResumeClick closes it through pauseAni, then
 * HidePanel, GameView and GamePause(true). Camera and control choices are written straight into
 * SetManager and applied at once to RCC_Camera and InputSystem, while slider volumes reach
 * SetManager only on resume or scene load. The ad buttons hand EvneTixManager a callback that
 * grants coins or nitro, and restart or menu reset time scale and audio before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;

/// <summary>
/// 暂停界面
/// </summary>
public class PauseView : PanelBase<PauseView>
{
    public Button btnResume;
    public Button btnMenu;
    public Button btnRestart;
    /// <summary>
    /// Unlike the Button fields, these three are not registered in Awake; they are set up only when
    /// Init is called, which passes them 15, 16 and 17.
    /// </summary>
    public GoodMono btnNos1;
    public GoodMono btnNos2;
    public GoodMono btnNos3;
    public Button btnGray;
    public Button btnArrow;
    public Button btnLastCamera;
    public Button btnNextCamera;

    //附带氮气
    public Button btnGetFreeNos;
    public Button btnNosResume;
    //附带金币
    public Button btnGetFreeCoins;

    //新增按钮
    public Button btnGetFreeNosP;

    /// <summary>
    /// imgPause and imgNos mark which mode the panel is in: ShowPanel shows imgPause, ShowGetNos
    /// shows imgNos, and resume hides both before the close animation.
    /// </summary>
    public Image imgNos;
    public Image imgPause;

    public Text txtCamera;
    /// <summary>
    /// Turned on only for a restart, while the interstitial runs before the scene reload.
    /// </summary>
    public GameObject Load;

    public Slider musicSlider;   //音乐
    public Slider soundSlider;   //声音

    public PauseAni pauseAni;

    public override void Awake()
    {
        base.Awake();
        // The third argument is the value the handler receives, so one handler serves both buttons
        // of a pair (menu vs restart, gray vs arrow, previous vs next camera).
        RegisterBtn(btnResume, OnBtnResumeClick);
        RegisterBtn(btnMenu, OnBtnLoadScene, true);
        RegisterBtn(btnRestart, OnBtnLoadScene, false);
        //档位选择
        RegisterBtn(btnGray, OnBtnControllChange, 0);
        RegisterBtn(btnArrow, OnBtnControllChange, 1);
        //镜头选择
        RegisterBtn(btnLastCamera, OnBtnCameraChange, false);
        RegisterBtn(btnNextCamera, OnBtnCameraChange, true);
        RegisterBtn(btnGetFreeNos, OnBtnGetFreeNosClick);
        // Both nitro buttons share one handler and both resume buttons share another, so either
        // copy of a control gives the same result.
        RegisterBtn(btnGetFreeNosP, OnBtnGetFreeNosClick);
        RegisterBtn(btnNosResume, OnBtnResumeClick);
        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeCoinsClick);
        //屏幕匹配
        float standardWidth = 1280f;
        float standardHeight = 720f;
        float adjustor = 0f;
        float deviceWidth = Screen.width;
        float deviceHeight = Screen.height;
        float standardAspect = standardWidth / standardHeight;
        float deviceAspect = deviceWidth / deviceHeight;
        if (deviceAspect < standardAspect)
        {
            adjustor = standardAspect / deviceAspect;
        }
        // Requires the CanvasScaler to sit on this panel's direct parent.
        CanvasScaler canvasScaler = transform.parent.GetComponent<CanvasScaler>();
        if (adjustor == 0f)
        {
            canvasScaler.matchWidthOrHeight = 1f;
            return;
        }
        canvasScaler.matchWidthOrHeight = 0f;
    }

    public void Init()
    {
        btnNos1.Init(15);
        btnNos2.Init(16);
        btnNos3.Init(17);
    }
    /// <summary>
	/// 切换操作方式
	/// </summary>
    void OnBtnControllChange(int i)
    {
        // Stores the choice first, then retints the buttons and passes the stored value to
        // InputSystem, so all three agree.
        SetManager.Instance.ControlType = i;
        UpdateImageControll(i);
        //更换运算类
        InputSystem.Instance.SwitchController(SetManager.Instance.ControlType);
    }
    /// <summary>
    /// 切换镜头视角
    /// </summary>
    private void OnBtnCameraChange(bool isAdd)
    {
        // CameraType is kept within 0–1 and wraps. From 1, next gives 2, which is reset to 0; from
        // 0, previous gives -1, which is reset to 1. With two values both directions toggle.
        if (isAdd)
        {
            SetManager.Instance.CameraType++;
            if (SetManager.Instance.CameraType > 1)
            {
                SetManager.Instance.CameraType = 0;
            }
        }
        else
        {
            SetManager.Instance.CameraType--;
            if (SetManager.Instance.CameraType < 0)
            {
                SetManager.Instance.CameraType = 1;
            }
        }
        UpdateTextCamera(SetManager.Instance.CameraType);
        // Unlike SetView, the pause panel applies the new mode to RCC_Camera right away.
        SetCamera();
    }

    private void OnBtnGetFreeCoinsClick()
    {
        // Records the coins reward type; the rewarded video then pays it through GameInterface.
        GameMgr.adGetType = AdGetType.Coins;
        EvneTixManager.ShowInterstitialAd_ShopBox((_success) => GameInterface.gameInterface.AddCoins(3000));
    }

    private void OnBtnGetFreeNosClick()
    {
        // adstype is set to 2 before the ad so the callback can tell this request apart. It is
        // reset to 0 only after a successful grant; a failed ad leaves it at 2.
        EvneTixManager.adstype = 2;
        EvneTixManager.ShowInterstitialAd_ShopBox((_success) => {
            if (_success)
            {
                Debug.Log("领取氮气");
                PlayerManager.Instance.AddNos(3);
                // The on-screen counter is refreshed only if adstype is still 2 when the callback
                // runs; the three nitro are added either way.
                if (EvneTixManager.adstype == 2)
                {
                    PanelBase<GameInfoView>.Instance.txtNos.text = "X" + PlayerManager.Instance.Nos;
                }
                EvneTixManager.adstype = 0;
            }
        });
    }

    /// <summary>
	/// 继续按钮点击
	/// </summary>
    void OnBtnResumeClick()
    {
        // Both images are hidden before the animation starts. Hiding the panel, showing GameView
        // and calling GamePause(true) happen only in the animation's callback.
        imgPause.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(false);
        pauseAni.Show(delegate () {
            HidePanel();
            PanelBase<GameView>.Instance.ShowPanel();
            GameMgr.Instance.GamePause(true);
        });
        // Volumes are saved at once, without waiting for the animation.
        SetManager.Instance.SoundVolume = soundSlider.value;
        SetManager.Instance.MusicVolume = musicSlider.value;
        SoundManager.Instance.PlayAudio("confirm");
    }

    /// <summary>
    /// 重启与结束按钮点击
    /// </summary>
    void OnBtnLoadScene(bool toMenu)
    {
        SetManager.Instance.SoundVolume = soundSlider.value;
        SetManager.Instance.MusicVolume = musicSlider.value;
        // Time.timeScale persists across scene loads, so it is put back to 1 before leaving the
        // paused scene.
        Time.timeScale = 1;
        // Undoes ShowGetNos, which disables every AudioSource; afterwards the player's engine
        // sound is the one source turned back off.
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].enabled = true;
        }
        GameMgr.Instance.gameControll.playerCarControll.engineSoundOn.enabled = false;

        if (toMenu)
        {
            SceneManager.LoadScene("Garage");
        }
        else
        {
            // A restart shows Load and reloads the active scene by name only inside the
            // interstitial's callback; the menu path loads Garage at once with no ad.
            Load.SetActive(true);
            Ads.ads.showAdMobInterstitialOnly(()=> {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            });
        }
    }

    /// <summary>
	/// 设置按钮点击
	/// </summary>
    void OnBtnShowSetClick()
    {
        ShowSet(SetManager.Instance.MusicVolume, SetManager.Instance.SoundVolume);
    }

    /// <summary>
    /// Maps 1 and 2 to two store pages; any other value does nothing.
    /// </summary>
    void OnBtnOpenGame(int i)
    {
        switch (i)
        {
            case 1:
                GameManager.OpenDownload("com.racing.car.driving.city.obdelin");
                break;
            case 2:
                GameManager.OpenDownload("com.racing.city.traffic.drift.car.obdelin");
                break;
        }
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void ShowPanel()
    {        
        // The panel object is activated before its children are changed, and the sliders are reset
        // to the stored SetManager volumes.
        UIGameObject.SetActive(true);

        imgPause.gameObject.SetActive(true);
        imgNos.gameObject.SetActive(false);

        GameMgr.Instance.GamePause(false);
        UpdateTextCamera(SetManager.Instance.CameraType);
        UpdateImageControll(SetManager.Instance.ControlType);
        ShowSet(SetManager.Instance.MusicVolume, SetManager.Instance.SoundVolume);

        // Each time the pause mode opens, ChangeUI turns both reward buttons on and relabels the
        // texts.
        ChangeUI();
    }

    /// <summary>
    /// This reuses the pause panel as the nitro offer. It silences every AudioSource, and HidePanel
    /// or OnBtnLoadScene turns them back on.
    /// </summary>
    public void ShowGetNos()
    {
        UIGameObject.SetActive(true);
        // Relabels and trims the nitro offer's siblings before the images switch the panel into
        // nitro mode.
        ChangeUI1();

        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].enabled = false;
        }

        imgPause.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(true);

        // The same GamePause(false) call as ShowPanel; the resume path's GamePause(true) is its
        // counterpart.
        GameMgr.Instance.GamePause(false);
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void HidePanel()
    {
        UIGameObject.SetActive(false);

        // Looping sources that were disabled are restarted with Play because disabling an
        // AudioSource stops it; the ones that stayed on keep playing, or stay stopped.
        SoundManager.Instance.BGMVolume = SetManager.Instance.MusicVolume;
        // OnBtnLoadScene turns the engine sound off, and every hide turns it back on, not only
        // hides that follow ShowGetNos.
        GameMgr.Instance.gameControll.playerCarControll.engineSoundOn.enabled = true;
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            bool wasDisabled = !audios[i].enabled;
            audios[i].enabled = true;
            if (wasDisabled && audios[i].loop == true)
            {
                audios[i].Play();
            }
        }
    }

    /// <summary>
    /// Only moves the sliders; SetManager is updated from them on resume or scene load.
    /// </summary>
    void ShowSet(float musicVolume, float soundVolume)
    {
        musicSlider.value = musicVolume;
        soundSlider.value = soundVolume;
    }

    void UpdateImageControll(int i)
    {
        switch (i)
        {
            case 0:
                btnGray.image.color = Color.white;
                // A grey of 124/255 ≈ 0.486 on each channel marks the unselected mode. Values
                // other than 0 or 1 leave both colours as they were.
                btnArrow.image.color = new Color(124 / 255f, 124 / 255f, 124 / 255f, 255 / 255f);
                break;
            case 1:
                btnGray.image.color = new Color(124 / 255f, 124 / 255f, 124 / 255f, 255 / 255f);
                btnArrow.image.color = Color.white;
                break;
        }
    }

    void UpdateTextCamera(int i)
    {
        switch (i)
        {
            case 0:
                // Labels follow the same 0/1 order as SetCamera; other values leave the text
                // unchanged.
                txtCamera.text = "后置";
                break;
            case 1:
                txtCamera.text = "前置";
                break;
        }
    }
    //设置镜头
    public void SetCamera()
    {
        switch (SetManager.Instance.CameraType)
        {
            case 0:
                RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.TPS;
                break;
            case 1:
                RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.FPS;
                break;
        }
    }
    /// <summary>
    /// Only 0 and 1 reach InputSystem; any other ControlType leaves the current controller in
    /// place.
    /// </summary>
    public void SetController()
    {
        switch (SetManager.Instance.ControlType)
        {
            case 0:
                InputSystem.Instance.SwitchController(0);
                break;
            case 1:
                InputSystem.Instance.SwitchController(1);
                break;
        }
    }

    //弹出界面UI改变
    private void ChangeUI()
    {
        btnGetFreeNos.gameObject.SetActive(true);
        btnGetFreeCoins.gameObject.SetActive(true);
        // GetComponentInChildren looks at the button itself and its active children, so each
        // button needs a Text there.
        btnGetFreeNosP.GetComponentInChildren<Text>().text = "免费氮气 X3";
        Debug.Log("字体 " + btnGetFreeNosP.GetComponentInChildren<Text>().fontSize);
        btnGetFreeNosP.GetComponentInChildren<Text>().fontSize = 25;

        btnResume.GetComponentInChildren<Text>().text = "继续游戏";
        btnRestart.GetComponentInChildren<Text>().text = "重新开始";
        btnMenu.GetComponentInChildren<Text>().text = "回到菜单";

        // Relabels by matching both the object name and the current English text, so a second run
        // finds nothing left to change. Without includeInactive, GetComponentsInChildren skips
        // inactive children.
        RectTransform[] childTrans = UIGameObject.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < childTrans.Length; i++)
        {
            if (childTrans[i].GetComponent<Text>() != null)
            {
                if (childTrans[i].gameObject.name == "Text" && childTrans[i].GetComponent<Text>().text == "VOLUME")
                {
                    childTrans[i].GetComponent<Text>().text = "音量";
                }
                else if (childTrans[i].gameObject.name == "Text" && childTrans[i].GetComponent<Text>().text == "MUSIC")
                {
                    childTrans[i].GetComponent<Text>().text = "音乐";
                }
                else if (childTrans[i].gameObject.name == "Text (1)" && childTrans[i].GetComponent<Text>().text == "CAMERA")
                {
                    childTrans[i].GetComponent<Text>().text = "摄像机";
                }
            }
        }
    }

    private void ChangeUI1()
    {
        // Searches from the nitro button's parent, so it covers that button's siblings too.
        // Objects named btnNos0 to btnNos2 are hidden only when they carry no Text, because the
        // Text branch is checked first.
        RectTransform[] childTrans = btnGetFreeNos.transform.parent.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < childTrans.Length; i++)
        {
            if (childTrans[i].GetComponent<Text>() != null)
            {
                if (childTrans[i].gameObject.name == "Text" && childTrans[i].GetComponent<Text>().text == "CANCEL")
                {
                    childTrans[i].GetComponent<Text>().text = "继续游戏";
                }
                else if (childTrans[i].GetComponent<Text>().text.Contains("PLS ADD THE SUPER"))
                {
                    childTrans[i].GetComponent<Text>().text = "看广告领氮气";
                }

            }
            else if (childTrans[i].gameObject.name == "btnNos0")
            {
                childTrans[i].gameObject.SetActive(false);
            }
            else if (childTrans[i].gameObject.name == "btnNos1")
            {
                childTrans[i].gameObject.SetActive(false);
            }
            else if (childTrans[i].gameObject.name == "btnNos2")
            {
                childTrans[i].gameObject.SetActive(false);
            }
        }
    }

    private void ChangeUI2()
    {
        // Replaces any text under the extra nitro button that contains FREE NOS.
        RectTransform[] childTrans = btnGetFreeNosP.gameObject.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < childTrans.Length; i++)
        {
            if (childTrans[i].GetComponent<Text>() != null)
            {
                if (childTrans[i].GetComponent<Text>().text.Contains("FREE NOS"))
                {
                    childTrans[i].GetComponent<Text>().text = "免费氮气";
                }

            }
        }
    }

    private void ChangeUI3()
    {
        // Only logs each child's index, name and text; nothing is changed.
        RectTransform[] childTrans = btnGetFreeCoins.gameObject.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < childTrans.Length; i++)
        {
            if (childTrans[i].GetComponent<Text>() != null)
            {
                Debug.Log("打印提示2222 " + i + " " + childTrans[i].gameObject.name + " " + childTrans[i].GetComponent<Text>().text);             
            }
            else
            {
                Debug.Log("打印提示2222 " + i + " " + childTrans[i].gameObject.name);
            }
        }
    }

}
