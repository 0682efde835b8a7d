/*
 * Runs the settings panel. The sliders change SoundManager's music and effect volumes live, and
 * CloseApply copies them into SetManager when the panel closes. The control and camera buttons
 * write ControlType and CameraType to SetManager and only refresh this panel's tint and label;
 * nothing here switches InputSystem or the camera. Closing also lets CarsView's drag camera wander
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 设置界面
/// </summary>
public class SetView : PanelBase<SetView>
{
    
    public Button btnClose;

    /// <summary>
    /// 档位选择
    /// </summary>
    public Button btnGray;
    public Button btnArrow;
    /// <summary>
    /// 镜头选择
    /// </summary>
    public Button btnLastCamera;
    public Button btnNextCamera;
    public Text txtCamera;

    public Slider musicSlider;   //音乐
    public Slider soundSlider;   //声音

    /// <summary>
    /// Grey tint (124/255 on each channel) for the unselected control button; assigned in Awake
    /// after ChangeUI.
    /// </summary>
    Color black;

    public override void Awake()
    {
        base.Awake();

        ChangeUI();
        black = new Color(124 / 255f, 124 / 255f, 124 / 255f, 255 / 255f);
        //音乐滑动条回调计算
        Slider.SliderEvent SlidervolumeMusicChange = new Slider.SliderEvent();
        SlidervolumeMusicChange.AddListener(MusicSliderValueChange);
        musicSlider.onValueChanged = SlidervolumeMusicChange;
        //音效滑动条回调计算
        Slider.SliderEvent SlidervolumeSoundChange = new Slider.SliderEvent();
        SlidervolumeSoundChange.AddListener(SoundSliderValueChange);
        soundSlider.onValueChanged = SlidervolumeSoundChange;
        //默认档位选择
        RegisterBtn(btnGray, OnBtnControllChange, 0);
        RegisterBtn(btnArrow, OnBtnControllChange, 1);
        //镜头选择
        RegisterBtn(btnLastCamera, OnBtnCameraChange, false);
        RegisterBtn(btnNextCamera, OnBtnCameraChange, true);
        //关闭
        RegisterBtn(btnClose, OnBtnCloseClick);
    }

    /// <summary>
    /// 切换镜头视角
    /// </summary>
    private void OnBtnCameraChange(bool isAdd)
    {
        SoundManager.Instance.PlayAudio("confirm");
        if (isAdd)
        {
            // Wraps within 0–1 in the same way as PauseView's camera handler, but only updates the
            // label.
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
    }
    /// <summary>
	/// 切换操作方式
	/// </summary>
    void OnBtnControllChange(int i)
    {
        SoundManager.Instance.PlayAudio("confirm");
        SetManager.Instance.ControlType = i;
        UpdateImageControll(i);
    }
    /// <summary>
    /// 关闭按钮点击
    /// </summary>
    void OnBtnCloseClick()
    {
        SoundManager.Instance.PlayAudio("confirm");
        UIGameObject.SetActive(false);
        CloseApply();
        // Requires CarsView's instance to exist whenever this panel closes.
        PanelBase<CarsView>.Instance.dragCamera.CanWander = true;
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void ShowSeting()
    {
        SoundManager.Instance.PlayAudio("confirm");
        UIGameObject.SetActive(true);
        UpdateImageControll(SetManager.Instance.ControlType);
        UpdateTextCamera(SetManager.Instance.CameraType);

        // Setting a slider value fires onValueChanged when the value differs, which pushes the
        // stored volumes into the SoundManager sources.
        musicSlider.value = SetManager.Instance.MusicVolume;
        soundSlider.value = SetManager.Instance.SoundVolume;
    }

    void UpdateTextCamera(int i)
    {
        switch (i)
        {
            case 0:
                txtCamera.text = "后置";
                break;
            case 1:
                txtCamera.text = "前置";
                break;
        }
    }

    void UpdateImageControll(int i)
    {
        switch (i)
        {
            case 0:
                btnGray.image.color = Color.white;
                btnArrow.image.color = black;
                break;
            case 1:
                btnGray.image.color = black;
                btnArrow.image.color = Color.white;
                break;
        }
    }

    /// <summary>
    /// 关闭音效界面
    /// </summary>
    public void CloseApply()
    {
        SoundManager.Instance.PlayAudio("confirm");
        // While the panel is open the sliders hold the volumes; only here do their values reach
        // SetManager. OnBtnCloseClick calls this after playing its own confirm sound, so a close
        // plays it twice.
        SetManager.Instance.SoundVolume = soundSlider.value;
        SetManager.Instance.MusicVolume = musicSlider.value;
    }
    //设置音乐音量改变
    void MusicSliderValueChange(float f)
    {
        // Changes only the music source's volume; SetManager keeps the old value until CloseApply.
        SoundManager.Instance.musicAudioCSource.volume = f;
    }
    //设置音效音量改变
    void SoundSliderValueChange(float f)
    {
        SoundManager.Instance.btnAudioSource.volume = f;
    }

    private void ChangeUI()
    {
        RectTransform[] childTrans = UIGameObject.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < childTrans.Length; i++)
        {
            // Every object named Text that this loop reaches must carry a Text component. Matching
            // on the current English text means repeat calls change nothing.
            if (childTrans[i].gameObject.name == "Text" && childTrans[i].GetComponent<Text>().text == "VOLUME")
            {
                childTrans[i].GetComponent<Text>().text = "音量";
            }
            else if (childTrans[i].gameObject.name == "Text" && childTrans[i].GetComponent<Text>().text == "MUSIC")
            {
                childTrans[i].GetComponent<Text>().text = "音乐";
            }
        }
    }
}
