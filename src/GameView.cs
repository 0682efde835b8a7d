/*
 * Maps the on-screen driving buttons to input calls and runs the tutorial's button steps. In the
 * normal scene, InitInGameScene binds each button once. Steer and brake buttons report both press
 * and release to InputSystem, full-throttle buttons act on press only, and the pause, camera and
 * control buttons forward clicks. In the guide scene, buttons start untouchable and are bound to
 * step handlers; each handler reports its step to GuideView and then rebinds the buttons to the
 * regular guide handlers, so each step advances on its first press. Pausing also starts a
 * real-time countdown, and Update shows an interstitial ad when it expires.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameView : PanelBase<GameView>
{

    public Button btnSteerLeft;
    public Button btnSteerRight;
    public Button btnFullG;
    public Button btnFullA1;
    public Button btnFullA2;
    public Button btnBrakeG;
    public Button btnBrakeA1;
    public Button btnBrakeA2;
    public Button btnCamera;
    public Button btnControll;
    public Button btnPause;

    /// <summary>
    /// Held true only while btnSteerLeft is down during the second steer step. The guide brake
    /// handlers pass it to InputSystem.Brake, and the second-step brake handler uses it to end the
    /// drift hint.
    /// </summary>
    [HideInInspector]
    public bool canDift;

    public ColorAAni[] fullanis;

    /// <summary>
    /// Set only by the second-step brake handler, to mirror whether btnBrakeG is held.
    /// </summary>
    [HideInInspector]
    public bool btnBrakeGDown;
    /// <summary>
    /// Counts full-throttle presses in the guide scene; only the first and second press advance the
    /// guide.
    /// </summary>
    private int isDownNum;


    /// <summary>
    /// Set on pause and cleared once Update has shown the ad, so the ad fires once per pause.
    /// </summary>
    private bool IsPauseAds = false;
    //记录进入暂停界面的时间
    private float lastTime = 0;
    //现在的时间
    private float curTime = 0;
    /// <summary>
    /// 场景一按钮事件
    /// </summary>
    public void InitInGameScene()
    {
        //事件注册
        RegisterBtn(btnPause, OnBtnPauseClick);
        RegisterBtn(btnCamera, OnBtnCameraClick);
        RegisterBtn(btnControll, OnBtnControllClick);

        // Full-throttle buttons act only on press; no release handler is bound for them here.
        AddEventDown(btnFullG, OnDownOnlyInGameScene);
        AddEventDown(btnFullA1, OnDownOnlyInGameScene);
        AddEventDown(btnFullA2, OnDownOnlyInGameScene);

        // Brake and steer also need the release, so an input stays on only while the finger is
        // down.
        AddEventAlways(btnBrakeG, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA1, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA2, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnSteerLeft, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnSteerRight, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
    }

    /// <summary>
    /// 场景二按钮事件
    /// </summary>
    public void InitInGuideScene()
    {
        // Only the brake step is bound here; the other steps are bound later by the public
        // AddEventFor methods.
        AddEventForBrakeFirstInGuideScene();
        // With raycastTarget off, the images ignore touches, so these buttons stay inert until a
        // later step turns their target back on, even though listeners remain attached.
        btnBrakeG.image.raycastTarget = false;
        btnBrakeA1.image.raycastTarget = false;
        btnBrakeA2.image.raycastTarget = false;
        btnSteerLeft.image.raycastTarget = false;
        btnSteerRight.image.raycastTarget = false;
        btnFullG.image.raycastTarget = false;
        btnFullA1.image.raycastTarget = false;
        btnFullA2.image.raycastTarget = false;
    }

    public void InitFullGuideScene()
    {
        AddEventDown(btnFullG, OnDownOnlyInGuideScene);
        AddEventDown(btnFullA1, OnDownOnlyInGuideScene);
        AddEventDown(btnFullA2, OnDownOnlyInGuideScene);
        // Only btnFullG and btnFullA1 become touchable again; btnFullA2 gets the guide handler but
        // keeps raycastTarget off.
        btnFullG.image.raycastTarget = true;
        btnFullA1.image.raycastTarget = true;
    }

    private void OnBtnPauseClick()
    {
        Debug.Log("点击暂停");
        IsPauseAds = true;
        // Starts the real-time countdown that Update checks before showing the pause ad.
        lastTime = Time.realtimeSinceStartup;
        // Disables every AudioSource except the music source, so sound effects stop while the
        // music source is left as is.
        AudioSource[] sources = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < sources.Length; i++)
        {
            if (sources[i] != SoundManager.Instance.musicAudioCSource)
            {
                sources[i].enabled = false;
            }
        }
        // Hiding this panel and showing PauseView happen inside the callback handed to
        // GameManager.GamePause.
        GameManager.GamePause(() =>
        {

            UIGameObject.SetActive(false);
            PauseView.Instance.ShowPanel();
        });
    }

    private void OnBtnCameraClick()
    {
        GameMgr.Instance.SetCamera();
    }

    private void OnBtnControllClick()
    {
        GameMgr.Instance.SetControll();
    }


    /// <summary>
    /// 添加按下、弹起事件
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="OnDown"></param>
    /// <param name="OnUp"></param>
    private void AddEventAlways(Button btn, VoidDelegate OnDown, VoidDelegate OnUp)
    {
        // Assignment replaces the button's previous handlers, so each button holds one down and
        // one up handler; the guide steps rely on this to swap handlers partway through a
        // sequence.
        EventTriggerListener listener = EventTriggerListener.Get(btn.gameObject);
        listener.onDown = null;
        listener.onUp = null;
        listener.onDown = OnDown;
        listener.onUp = OnUp;

    }
    private void AddEventDown(Button btn, VoidDelegate OnDown)
    {
        // Replaces only the press handler; any release handler already on the listener stays.
        EventTriggerListener listener = EventTriggerListener.Get(btn.gameObject);
        listener.onDown = null;
        listener.onDown = OnDown;

    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        // Restores normal time flow when the panel is shown again.
        Time.timeScale = 1f;
    }

    #region 法拉利按钮的
    private void OnUpAlwaysInGameScene(GameObject go)
    {
        BtnAlwaysInGameScene(go, false);

    }
    private void OnDownAlwaysInGameScene(GameObject go)
    {
        BtnAlwaysInGameScene(go, true);

    }
    private void BtnAlwaysInGameScene(GameObject go, bool pressed)
    {
        // Dispatch goes by the GameObject's name, not by the field, so a renamed object matches no
        // case and does nothing. Every brake name calls the one-argument Brake, without canDift.
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = pressed;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = pressed;
                break;
            case "btnBrakeW":
                InputSystem.Instance.Brake(pressed);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(pressed);
                break;
            case "btnBrakeG2":
                InputSystem.Instance.Brake(pressed);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(pressed);
                break;
            case "btnBrakeA2":
                InputSystem.Instance.Brake(pressed);
                break;
        }

    }
    #endregion

    #region 场景二按键时间
    /// <summary>
    /// In the guide, this handles presses while OnUpAlwaysInGameScene handles releases, so brake
    /// releases use the one-argument Brake without canDift.
    /// </summary>
    private void OnDownAlwaysInGuideScene(GameObject go)
    {
        BtnAlwaysInGuideScene(go, true);
    }
    private void BtnAlwaysInGuideScene(GameObject go, bool pressed)
    {
        // Same name dispatch as the game version, except that brakes pass canDift.
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = pressed;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = pressed;
                break;
            case "btnBrakeW":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
            case "btnBrakeA2":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
        }
    }





    #region 场景二倒VR第一次
    /// <summary>
    /// 方向盘第一次
    /// </summary>
    public void AddEventForSteerFirstInGuideScene()
    {
        AddEventAlways(btnSteerLeft, BtnSteerFirstDown, BtnSteerFirstUp);
        AddEventAlways(btnSteerRight, BtnSteerFirstDown, BtnSteerFirstUp);
    }
    private void BtnSteerFirstDown(GameObject go)
    {
        BtnSteerInGuideSceneFirst(go, true);
    }
    private void BtnSteerFirstUp(GameObject go)
    {
        BtnSteerInGuideSceneFirst(go, false);
    }
    /// <summary>
    /// Runs on the first press or release of either steer button: it applies the input, tells
    /// GuideView, then rebinds both steer buttons. Because the press already rebinds, the matching
    /// release lands on OnUpAlwaysInGameScene, which clears left or right.
    /// </summary>
    private void BtnSteerInGuideSceneFirst(GameObject go, bool pressed)
    {
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = pressed;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = pressed;
                break;
        }
        GuideView.Instance.OnBtnStreeClick();
        AddEventAlways(btnSteerLeft, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnSteerRight, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
    }
    #endregion
    /*****************刹车第一次************/
    /// <summary>
    /// 刹车第一次
    /// </summary>
    private void AddEventForBrakeFirstInGuideScene()
    {
        // Only btnBrakeA1 and btnBrakeG take part; btnBrakeA2 keeps whatever handler it had.
        AddEventAlways(btnBrakeA1, BtnBrakeFirstDown, BtnBrakeFirstUp);
        AddEventAlways(btnBrakeG, BtnBrakeFirstDown, BtnBrakeFirstUp);
    }
    private void BtnBrakeFirstDown(GameObject go)
    {
        BtnBrakeInGuideSceneFirst(go, true);
    }

    private void BtnBrakeFirstUp(GameObject go)
    {
        BtnBrakeInGuideSceneFirst(go, false);
    }
    /// <summary>
    /// Applies the brake with the current canDift and reports the step to GuideView. It then
    /// rebinds btnBrakeG and btnBrakeA1, so later presses skip this step.
    /// </summary>
    public void BtnBrakeInGuideSceneFirst(GameObject go, bool pressed)
    {
        switch (go.name)
        {
            case "btnBrakeW":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(pressed, canDift);
                break;

            case "btnBrakeA2":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
        }
        GuideView.Instance.OnBtnBrakeClick();
        AddEventAlways(btnBrakeG, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA1, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
    }




    /*****************场景二甩尾指引*********/
    /// <summary>
    /// 方向盘第二次
    /// </summary>
    public void AddEventForSteerSecondInGuideScene()
    {
        // Only the left steer button and two brakes join the drift step; btnSteerRight keeps its
        // previous handler until the step ends.
        AddEventAlways(btnSteerLeft, BtnSteerSecondDown, BtnSteerSecondUp);
        AddEventAlways(btnBrakeG, BtnBrakeSecondDown, BtnBrakeSecondUp);
        AddEventAlways(btnBrakeA1, BtnBrakeSecondDown, BtnBrakeSecondUp);
    }
    private void BtnSteerSecondDown(GameObject go)
    {
        BtnSteerInGuideSceneSecond(go, true);
    }
    private void BtnSteerSecondUp(GameObject go)
    {
        BtnSteerInGuideSceneSecond(go, false);
    }
    private void BtnSteerInGuideSceneSecond(GameObject go, bool pressed)
    {
        // Only the left button arms the drift, since canDift follows its press: pressing and
        // releasing left gives true, then false.
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = pressed;
                canDift = pressed; //开启车子移动  这个是控制第二次教导甩尾的。
                break;

        }
    }
    private void BtnBrakeSecondDown(GameObject go)
    {
        BtnBrakeInGuideSceneSecond(go, true);
    }
    private void BtnBrakeSecondUp(GameObject go)
    {
        BtnBrakeInGuideSceneSecond(go, false);
    }
    private void BtnBrakeInGuideSceneSecond(GameObject go, bool pressed)
    {
        // Brake is applied before the check below. Example: hold left (canDift true), then press
        // btnBrakeG: Brake(true, true), btnBrakeGDown true, and the hint ends. If the brake is
        // pressed first, it gives Brake(true, false) and the step stays open.
        switch (go.name)
        {
            case "btnBrakeG":
                InputSystem.Instance.Brake(pressed, canDift);
                btnBrakeGDown = pressed;
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(pressed, canDift);
                break;

        }
        // A brake press while left is held ends the drift hint and rebinds all four buttons to the
        // regular guide handlers. A release never gets here because pressed is false.
        if (canDift == true && pressed == true)
        {
            //这里隐藏甩尾指引
            GuideView.Instance.HintOver();

            AddEventAlways(btnSteerRight, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
            AddEventAlways(btnSteerLeft, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
            AddEventAlways(btnBrakeG, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
            AddEventAlways(btnBrakeA1, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        }

    }

    #region 全油
    private void OnDownOnlyInGameScene(GameObject go)
    {
        // In the normal scene every full-throttle press simply calls UseFullInGame.
        GameMgr.Instance.gameControll.UseFullInGame();
    }
    private void OnDownOnlyInGuideScene(GameObject go)
    {
        GameMgr.Instance.gameControll.UseFullInGuide();
        ++isDownNum;
        // Press one calls OnFullClickOnce and press two calls OnFullClickTwice; the third and
        // later presses only call UseFullInGuide.
        if (isDownNum == 1)
        {
            GuideView.Instance.OnFullClickOnce();
        }
        if (isDownNum == 2)
        {
            GuideView.Instance.OnFullClickTwice();
        }
    }
    #endregion

    #endregion

    public void ShowOrHideColorAAni(bool show)
    {
        // Passes the same flag to StartShow on every entry of fullanis.
        for (int i = 0; i < fullanis.Length; i++)
        {
            fullanis[i].StartShow(show);
        }
    }



    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(0.3f);
        EvneTixManager.ShowInterstitialAd_Pause();
    }

    /// <summary>
    /// realtimeSinceStartup keeps counting when Time.timeScale is zero. Example: pause at 12.0 s
    /// real time; the ad fires on the first frame at or after 12.8 s, then the flag clears.
    /// </summary>
    private void Update()
    {
        //获取现在的时间

        curTime = Time.realtimeSinceStartup;
        //进入暂停界面已经经过指定时间了
        if (curTime - lastTime >= 0.8 && IsPauseAds == true)
        {
            Debug.Log("计时时间到");
            EvneTixManager.ShowInterstitialAd_Pause();
            IsPauseAds = false;
            lastTime = curTime;
        }
    }
    /// <summary>
    /// Hides this panel and shows PauseView, the same two steps the pause callback runs.
    /// </summary>
    void ShowPausePanel()
    {
        UIGameObject.SetActive(false);
        PauseView.Instance.ShowPanel();
    }
}
