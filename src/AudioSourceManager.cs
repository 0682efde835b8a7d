/*
 * Holds a name-to-clip table and three non-spatial AudioSources created at run time, and plays
 * clips by name through them. Init must run before any play method: it sets the static Instance,
 * builds the sources with the given mute flags, fills SoundsDict from allClips and registers the
 * two effect sources in audioSources. Each play method returns early when the source it checks is
 * muted, so the mute state comes from Init unless a source is changed later.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

//音效的播放脚本
public class AudioSourceManager : MonoBehaviour
{
    public static AudioSourceManager Instance;
    //音乐片段库 放入所有声音片段
    public AudioClip[] allClips;
    //背景音乐播放器
    public AudioSource BgmAudioSource;
    //按钮音乐播放器
    public AudioSource ButtonAudioSoure;
    //游戏音效播放器
    public AudioSource GameSoundSource;
    //内部的音效集合
    public List<AudioSource> audioSources;
    //内部片段的字典
    public Dictionary<string, AudioClip> SoundsDict;
    /// 初始化
    public void Init(bool musicMute, bool soundMute)
    {
        Instance = this;
        // spatialBlend 0 makes the source 2D, so its volume does not depend on where the listener
        // is.
        BgmAudioSource = gameObject.AddComponent<AudioSource>();
        BgmAudioSource.spatialBlend = 0f;
        BgmAudioSource.mute = musicMute;
        BgmAudioSource.loop = true;

        ButtonAudioSoure = gameObject.AddComponent<AudioSource>();
        ButtonAudioSoure.spatialBlend = 0f;
        ButtonAudioSoure.mute = soundMute;
        ButtonAudioSoure.loop = false;

        GameSoundSource = gameObject.AddComponent<AudioSource>();
        GameSoundSource.spatialBlend = 0f;
        GameSoundSource.mute = soundMute;
        GameSoundSource.loop = false;

        SoundsDict = new Dictionary<string, AudioClip>();
        // Dictionary.Add throws on a duplicate key, so every clip in allClips needs a distinct
        // name; a null entry also throws when its name is read.
        for (int i = 0; i < allClips.Length; i++)
            SoundsDict.Add(allClips[i].name, allClips[i]);
        audioSources = new List<AudioSource>();
        AddSource(ButtonAudioSoure);
        AddSource(GameSoundSource);
    }
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="bgmClip"></param>
    public void PlayBackGroundMusic(string bgmClip)
    {
        if (BgmAudioSource.mute) return;
        // The indexer throws KeyNotFoundException for a name that is not in SoundsDict.
        BgmAudioSource.clip = SoundsDict[bgmClip];
        BgmAudioSource.Play();
    }
    /// <summary>
    /// 播放按钮音效
    /// </summary>
    /// <param name="clip"></param>
    public void PlayButtonSound(string clip)
    {
        if (GameSoundSource.mute) return;
        GameSoundSource.clip = SoundsDict[clip];
        GameSoundSource.Play();
    }
    /// <summary>
    /// 游戏内音效
    /// </summary>
    /// <param name="clip"></param>
    public void PlayGameSound(string clip)
    {
        if (ButtonAudioSoure.mute) return;
        ButtonAudioSoure.clip = SoundsDict[clip];
        ButtonAudioSoure.Play();
    }
    /// <summary>
    /// 增加音效
    /// </summary>
    /// <param name="aud"></param>
    public void AddSource(AudioSource aud)
    {
        // The Contains check keeps each source in the list at most once.
        if (audioSources.Contains(aud)) return;
        audioSources.Add(aud);
    }
    /// <summary>
    /// 增加要播放的音效
    /// </summary>
    /// <param name="aud"></param>
    /// <param name="clipName"></param>
    public void PlayAudio(AudioSource aud, string clipName)
    {
        // The play is gated by GameSoundSource's mute flag rather than by aud's own.
        if (GameSoundSource.mute) return;
        aud.clip = SoundsDict[clipName];
        aud.Play();
    }
}
