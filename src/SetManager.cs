using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Player settings, loaded from PlayerPrefs when built; each setter saves its value at once.
/// </summary>
public class SetManager
{
    public const string INT_CONTROLTYPE = "INT_CONTROLTYPE";
    public const string INT_CAMERATYPE = "INT_CAMERATYPE";
    public const string FLOAT_MUSICVOLUME = "FLOAT_MUSICVOLUME";
    public const string FLOAT_SOUNDVOLUME = "FLOAT_SOUNDVOLUME";
    public const string INT_BLUR = "INT_BLUR";

    public static SetManager Instance;

    /// <summary>
    /// Every AudioSource SoundManager creates; the looping one is the music.
    /// </summary>
    public List<AudioSource> audioList = new List<AudioSource>();

    private int controlType;
    private int cameraType;
    private float musicVolume;
    private float soundVolume;
    private bool soundMute;
    private bool blur;

    public SetManager()
    {
        Instance = this;
        controlType = PlayerPrefs.GetInt(INT_CONTROLTYPE, 1);
        cameraType = PlayerPrefs.GetInt(INT_CAMERATYPE, 0);
        musicVolume = PlayerPrefs.GetFloat(FLOAT_MUSICVOLUME, 1);
        soundVolume = PlayerPrefs.GetFloat(FLOAT_SOUNDVOLUME, 1);
        // No screen changes these two; they keep their stored values, off by default.
        soundMute = PlayerPrefs.GetInt(SoundManager.STR_MUTE, 0) == 1;
        blur = PlayerPrefs.GetInt(INT_BLUR, 0) == 1;
    }

    /// <summary>
    /// 0 is tilt, 1 is buttons (InputSystem.SwitchController).
    /// </summary>
    public int ControlType
    {
        get { return controlType; }
        set
        {
            controlType = value;
            PlayerPrefs.SetInt(INT_CONTROLTYPE, value);
        }
    }

    /// <summary>
    /// 0 is the rear camera, 1 the front one.
    /// </summary>
    public int CameraType
    {
        get { return cameraType; }
        set
        {
            cameraType = value;
            PlayerPrefs.SetInt(INT_CAMERATYPE, value);
        }
    }

    public float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            musicVolume = value;
            PlayerPrefs.SetFloat(FLOAT_MUSICVOLUME, value);
        }
    }

    /// <summary>
    /// Also sets every registered sound source; the looping music source keeps MusicVolume.
    /// </summary>
    public float SoundVolume
    {
        get { return soundVolume; }
        set
        {
            soundVolume = value;
            PlayerPrefs.SetFloat(FLOAT_SOUNDVOLUME, value);
            for (int i = 0; i < audioList.Count; i++)
            {
                if (!audioList[i].loop)
                {
                    audioList[i].volume = value;
                }
            }
        }
    }

    public bool SoundMute
    {
        get { return soundMute; }
    }

    public bool Blur
    {
        get { return blur; }
    }
}
