/*
 * Runs a step-by-step tutorial in the "Guide" scene. Each step pauses the game, shows a message
 * and pointing hands, and unlocks only the controls that step needs. The player first picks tilt
 * or button steering, which sets the control type and controller and starts a delayed steering
 * hint. Later steps (nitro double tap, brake, drift, finish) are public methods that pause with
 * Time.timeScale 0, and their paired handlers resume with 1. Steps that wait on held input store a
 * check in guideAction, which Update runs each frame until the check clears it. Those checks share
 * holdTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GuideView : PanelBase<GuideView>
{
    /// <summary>
    /// Per-frame check for the current step, or null when no step is waiting on held input. Update
    /// invokes it.
    /// </summary>
    public System.Action guideAction;

    public Button btnG;
    public Button btnA;

    public Image imgSelectControll;
    public Image imgHandRight;
    public Image imgHandLeft;
    public Text txtDes;

    /// <summary>
    /// Set on the first frame of drift steering so canDift and the pause happen only once; nothing
    /// here clears it.
    /// </summary>
    bool isSet;
    /// <summary>
    /// Seconds of qualifying input summed across frames. Frames without input leave it unchanged,
    /// so the hold does not need to be continuous.
    /// </summary>
    float holdTime;
    


    public override void Awake()
    {
        base.Awake();
        // Outside the Guide scene the panel removes itself and returns before the buttons are
        // registered.
        if (SceneManager.GetActiveScene().name != "Guide")
        {
            Destroy(UIGameObject);
            return;
        }
        RegisterBtn(btnG, OnBtnGClick);
        RegisterBtn(btnA, OnBtnAClick);

    }
    /// <summary>
    /// Opens the tilt-or-buttons choice with the game paused; either button click closes it.
    /// </summary>
    public void ShowSelectControll()
    {
        UIGameObject.SetActive(true);
        imgSelectControll.gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    void OnBtnGClick()
    {
        // Tilt choice uses 0 for both the stored control type and the controller switch; the
        // button choice uses 1.
        SetManager.Instance.ControlType = 0;
        InputSystem.Instance.SwitchController(0);
        imgSelectControll.gameObject.SetActive(false);
        GameView.Instance.ShowPanel();
        StartCoroutine(ShowGControll());
    }


    void OnBtnAClick()
    {
        SetManager.Instance.ControlType = 1;
        InputSystem.Instance.SwitchController(1);
        imgSelectControll.gameObject.SetActive(false);
        GameView.Instance.ShowPanel();

        StartCoroutine(ShowAControl());
    }


    /// <summary>
    /// WaitForSeconds runs on scaled time, so the 2 s delay only elapses while Time.timeScale is
    /// above zero.
    /// </summary>
    private IEnumerator ShowGControll()
    {
        ForbiddenBtn();
        yield return new WaitForSeconds(2f);
        Time.timeScale = 0;
        ShowMessage("Tilt device to control direction");
        guideAction = CheckInputSteer;
    }

    /// <summary>
    /// Button-steering intro: both steer buttons become the only live controls, with a hand over
    /// each, after ForbiddenBtn has switched everything off.
    /// </summary>
    private IEnumerator ShowAControl()
    {
        ForbiddenBtn();
        yield return new WaitForSeconds(2f);
        Time.timeScale = 0;
        ShowMessage("Top to control direction");
        SetImgHandRight(true,GameView.Instance.btnSteerRight.transform);
        SetImgHandLeft(true,GameView.Instance.btnSteerLeft.transform);
        GameView.Instance.btnSteerRight.interactable = true;
        GameView.Instance.btnSteerLeft.interactable = true;
        GameView.Instance.btnSteerLeft.image.raycastTarget = true;
        GameView.Instance.btnSteerRight.image.raycastTarget = true;
        GameView.Instance.AddEventForSteerFirstInGuideScene();
    }

    void ShowMessage(string str)
    {
        txtDes.text = str;
        txtDes.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// tran is read only when state is true, so passing null is valid just for hiding.
    /// </summary>
    void SetImgHandRight(bool state, Transform tran = null)
    {
        if (state)
        {
            imgHandRight.gameObject.SetActive(true);
            imgHandRight.transform.position =tran.position;
        }
        else
        {
            imgHandRight.gameObject.SetActive(false);
        }
    }

    void SetImgHandLeft(bool state, Transform tran = null)
    {
        if (state)
        {
            imgHandLeft.gameObject.SetActive(true);
            imgHandLeft.transform.position = tran.position;
        }
        else
        {
            imgHandLeft.gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// First nitro hint: pauses, and in button mode locks both steer buttons. The tilt branch
    /// changes nothing.
    /// </summary>
    public void ShowHintForBtnFull()
    {
        Time.timeScale = 0;
        ShowMessage("Tap to use Nitro sprint");
        if (InputSystem.Instance.gControll.activeSelf)
        {
        }

        else if (InputSystem.Instance.aControll.activeSelf)
        {
            GameView.Instance.btnSteerLeft.image.raycastTarget = false;
            GameView.Instance.btnSteerRight.image.raycastTarget = false;
            GameView.Instance.btnSteerLeft.interactable = false;
            GameView.Instance.btnSteerRight.interactable = false;
        }
    }


    /// <summary>
    /// After the first tap, play resumes for 0.8 s of scaled time before FullClick pauses again for
    /// the second tap.
    /// </summary>
    public void OnFullClickOnce()
    {
        Time.timeScale = 1;
        txtDes.transform.parent.gameObject.SetActive(false);
        SetImgHandLeft(false, null);
        SetImgHandRight(false, null);
        StartCoroutine(FullClick());
        
    }

    IEnumerator FullClick()
    {
        yield return new WaitForSeconds(0.8f);
        Time.timeScale = 0;
        ShowMessage("Tap again to use");
        if (InputSystem.Instance.gControll.activeSelf)
        {
           

        }

        else if (InputSystem.Instance.aControll.activeSelf)
        {
            GameView.Instance.btnSteerLeft.image.raycastTarget = false;
            GameView.Instance.btnSteerRight.image.raycastTarget = false;
            GameView.Instance.btnSteerLeft.interactable = false;
            GameView.Instance.btnSteerRight.interactable = false;
        }
    }


    /// <summary>
    /// Ends the nitro step by disabling every steering and brake control, then re-enabling both
    /// steer buttons in button mode. Tilt mode leaves all buttons off.
    /// </summary>
    public void OnFullClickTwice()
    {
        Time.timeScale = 1;
        txtDes.transform.parent.gameObject.SetActive(false);
        SetImgHandLeft(false, null);
        SetImgHandRight(false, null);
        ForbiddenBtn();
        if (InputSystem.Instance.aControll.activeSelf)
        {
            GameView.Instance.btnSteerLeft.image.raycastTarget = true;
            GameView.Instance.btnSteerRight.image.raycastTarget = true;
            GameView.Instance.btnSteerLeft.interactable = true;
            GameView.Instance.btnSteerRight.interactable = true;
        }
        else if (InputSystem.Instance.gControll.activeSelf)
        {
        }
    
    }



    /// <summary>
    /// Unlocks only the brake button that belongs to the active control scheme and points the right
    /// hand at it.
    /// </summary>
    public void ShowHintForBtnBrake()
    {
        ForbiddenBtn();

        ShowMessage("Tap to brake or reserver");
        Time.timeScale = 0;
        if (InputSystem.Instance.aControll.activeSelf)
        {
            SetImgHandRight(true,GameView.Instance.btnBrakeA1.transform);
            GameView.Instance.btnBrakeA1.interactable = true;
            GameView.Instance.btnBrakeA1.image.raycastTarget = true;

        }
        else if (InputSystem.Instance.gControll.activeSelf)
        {
            SetImgHandRight(true,GameView.Instance.btnBrakeG.transform);
            GameView.Instance.btnBrakeG.interactable = true;
            GameView.Instance.btnBrakeG.image.raycastTarget = true;
        }
    }

    /// <summary>
    /// Resumes play and turns the brake back off. In button mode the steer buttons come back on.
    /// </summary>
    public void OnBtnBrakeClick()
    {
        Time.timeScale = 1;
        txtDes.transform.parent.gameObject.SetActive(false);
        SetImgHandRight(false, null);
        SetImgHandLeft(false, null);
        if (InputSystem.Instance.aControll.activeSelf)
        {

            GameView.Instance.btnSteerLeft.image.raycastTarget = true;
            GameView.Instance.btnSteerRight.image.raycastTarget = true;
            GameView.Instance.btnSteerLeft.interactable = true;
            GameView.Instance.btnSteerRight.interactable = true;

            GameView.Instance.btnBrakeA1.interactable = false;
            GameView.Instance.btnBrakeA1.image.raycastTarget = false;

        }
        else if (InputSystem.Instance.gControll.activeSelf)
        {
            GameView.Instance.btnBrakeG.interactable = false;
            GameView.Instance.btnBrakeG.image.raycastTarget = false;
        }
    }


    /// <summary>
    /// Drift step. In button mode only the left steer button and the brake are enabled: the right
    /// hand points at the left steer button and the left hand at the brake. In tilt mode, the
    /// tilt-and-brake hold is checked by CheckInputSteerDift each frame. Both modes then register
    /// the second steer events on GameView.
    /// </summary>
    public void ShowHintForDift()
    {
        Time.timeScale = 0;
        if (InputSystem.Instance.aControll.activeSelf)
        {
            ShowMessage("Hold steering wheel and brake gently to complete drift");
            GameView.Instance.btnSteerLeft.image.raycastTarget = true;
            GameView.Instance.btnSteerLeft.interactable = true;

            GameView.Instance.btnBrakeA1.image.raycastTarget=true;
            GameView.Instance.btnBrakeA1.interactable = true;

            SetImgHandRight(true,GameView.Instance.btnSteerLeft.transform);
            SetImgHandLeft(true, GameView.Instance.btnBrakeA1.transform);

        }
        else if (InputSystem.Instance.gControll.activeSelf)
        {
            ShowMessage("Tilt device and brake gently to complete drift");
            GameView.Instance.btnBrakeG.image.raycastTarget = true;
            GameView.Instance.btnBrakeG.interactable = true;
            SetImgHandLeft(true,GameView.Instance.btnBrakeG.transform);
            guideAction = CheckInputSteerDift;
        }

        GameView.Instance.AddEventForSteerSecondInGuideScene();

    }

    /// <summary>
    /// Final step: resumes, hides the panel and enables every control of the active scheme.
    /// </summary>
    public void HintOver()
    {
        Time.timeScale = 1;
        UIGameObject.SetActive(false);
        if (InputSystem.Instance.aControll.activeSelf)
        {
            GameView.Instance.btnBrakeA1.image.raycastTarget = true;
            GameView.Instance.btnSteerLeft.image.raycastTarget = true;
            GameView.Instance.btnSteerRight.image.raycastTarget = true;

            GameView.Instance.btnBrakeA1.interactable = true;
            GameView.Instance.btnSteerLeft.interactable = true;
            GameView.Instance.btnSteerRight.interactable = true;
        }
        else if (InputSystem.Instance.gControll.activeSelf)
        {
            GameView.Instance.btnBrakeG.image.raycastTarget = true;
            GameView.Instance.btnBrakeG.interactable = true;
        }
    }


    void Update()
    {
        if (guideAction != null)
        {
            guideAction();
        }
    }

    /// <summary>
    /// Tilt past 0.05 in either direction arms the drift once. While the tilt brake is held,
    /// holdTime grows and the step ends once it passes 0.5. At 0.03 s per frame, 16 frames reach
    /// 0.48 and the 17th reaches 0.51, which resumes play and clears guideAction.
    /// </summary>
    void CheckInputSteerDift()
    {
        if (Mathf.Abs(InputSystem.Instance.carController.steerInput) > 0.05f)
        {
            if (!isSet)
            {
                
                GameView.Instance.canDift = true;
                Time.timeScale = 0;
                isSet = true;

            }
            if (GameView.Instance.btnBrakeGDown)
            {
                Time.timeScale = 0;
                // TimeWJ.DeltaTime keeps counting while timeScale is 0, so the 0.5 s hold is timed
                // while paused; holdTime is not reset here and keeps any leftover from earlier
                // steps.
                holdTime += TimeWJ.DeltaTime;
                if (holdTime > 0.5f)
                {
                    Time.timeScale = 1;
                    guideAction = null;
                }
            }
        }


    }

    /// <summary>
    /// Ends the tilt intro once steering beyond 0.05 has added up to more than 0.5 s, then hides
    /// the message and resumes.
    /// </summary>
    void CheckInputSteer()
    {
        if (Mathf.Abs(InputSystem.Instance.carController.steerInput) > 0.05f)
        {
            holdTime += TimeWJ.DeltaTime;
            if (holdTime > 0.5f)
            {
                Time.timeScale = 1;
                txtDes.transform.parent.gameObject.SetActive(false);
                guideAction = null;
                // Reset so later checks that reuse holdTime start from zero.
                holdTime = 0;
            }
        }
    }


    /// <summary>
    /// Resumes after a steer tap: everything is disabled first, then only the two steer buttons are
    /// re-enabled.
    /// </summary>
    public void OnBtnStreeClick()
    {
        ForbiddenBtn();
        Time.timeScale = 1;
        GameView.Instance.btnSteerLeft.image.raycastTarget = true;
        GameView.Instance.btnSteerRight.image.raycastTarget = true;
        GameView.Instance.btnSteerLeft.interactable = true;
        GameView.Instance.btnSteerRight.interactable = true;

        SetImgHandLeft(false,null);
        SetImgHandRight(false,null);
        txtDes.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Switches off both hit testing and interactability for the brake and steer buttons of both
    /// schemes, whichever one is active.
    /// </summary>
    void ForbiddenBtn()
    {
        GameView.Instance.btnBrakeG.image.raycastTarget = false;
        GameView.Instance.btnBrakeA1.image.raycastTarget = false;
        GameView.Instance.btnSteerLeft.image.raycastTarget = false;
        GameView.Instance.btnSteerRight.image.raycastTarget = false;

        GameView.Instance.btnBrakeG.interactable = false;
        GameView.Instance.btnBrakeA1.interactable = false;
        GameView.Instance.btnSteerLeft.interactable = false;
        GameView.Instance.btnSteerRight.interactable = false;
    }
}
