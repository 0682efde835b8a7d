/*
 * Plays music and sound clips. Init adds three AudioSources to this GameObject, registers them
 * with SetManager.audioList and starts BGM0. Clips load from ResManager at ResDir plus the name.
 * The Mute flag stops every play call, and setting it to true stops the music and clears its clip.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
	//script自动获取声音文件，不要设定，在自定义路径设定即可
	public const string STR_MUTE = "Mute";
	/// <summary>
	/// Assigned in Init, so it stays null and the sources stay unset until Init runs.
	/// </summary>
	public static SoundManager Instance;//静态单例
	private bool mute;


	public AudioSource btnAudioSource;
	public AudioSource musicAudioCSource;
	public AudioSource soundAudioSource;

	public string ResDir;

	//初始化
	public void Init()
	{

		Instance = this;
		musicAudioCSource = CreateAudioSource(true, false, SetManager.Instance.MusicVolume);
		btnAudioSource = CreateAudioSource(false, false, 1);
		soundAudioSource = CreateAudioSource(false, false, 1);
		// Set through the property before PlayBGM, so a muted start loads BGM0 but does not play
		// it.
		Mute = SetManager.Instance.SoundMute;
		

		PlayBGM("BGM0");
	}

	public AudioSource CreateAudioSource(bool loop, bool onWake, float volume)
	{
		AudioSource source = this.gameObject.AddComponent<AudioSource>();


		source.loop = loop;
		source.playOnAwake = onWake;
		source.volume = volume;
		source.spatialBlend = 0;
		SetManager.Instance.audioList.Add(source);
		return source;

	}

	//播放声音1方法
	public void PlayAudio(string name)
	{

		// Each call replaces and restarts the button source's clip, cutting off the previous
		// sound.
		if (Mute == true) return;

		AudioClip clip = ResManager.Instance.LoadPrefab(ResDir + name) as AudioClip;
		if (clip != null)
		{
			btnAudioSource.clip = clip;
			btnAudioSource.Play();
		}
		else
		{
			Debug.LogError("路径存在错误");
		}
	}
	
	public void PlayAudio(string name, float waitTime)
	{
		StartCoroutine(PlayAudioWaitTime(name, waitTime));
	}

	IEnumerator PlayAudioWaitTime(string name, float waitTime)
	{
		// Mute is checked only after the delay, inside PlayAudio.
		yield return new WaitForSeconds(waitTime);
		PlayAudio(name);
	}

	public void PlayAudioUninterrupted(string name, bool retu = true)
	{
		if (Mute == true)
			return;
		// Unlike PlayAudio, this drops the request while the effect source is still playing.
		if (soundAudioSource.isPlaying == true)
		{
				return;
		}

		AudioClip clip = ResManager.Instance.LoadPrefab(ResDir + name) as AudioClip;
		if (clip != null)
		{
			soundAudioSource.clip = clip;
			soundAudioSource.Play();
		}
		else
		{
			Debug.LogError(name + "__路径存在错误");

		}
	}
	//获取或设置背景音乐声音
	public float BGMVolume { get { return musicAudioCSource.volume; } set { musicAudioCSource.volume = value; } }
	//获取或设置声音是否静音
	public bool Mute { get { return mute; } set { mute = value; if (value == true) StopBGM(); } }
	//是否正在播放背景音乐
	public bool isBGMPlaying()
	{
		return musicAudioCSource.isPlaying;
	}


	#region Audio 声音播放 暂停 停止方法

	public void PlayBGM(string name)
	{
		// If loading fails, the clip stays unchanged and may still play.
		AudioClip clip = ResManager.Instance.LoadPrefab(ResDir + name) as AudioClip;

		if (clip != null)
		{
			musicAudioCSource.clip = clip;
		}
		else
		{
			Debug.LogError("路径存在错误");

		}
		musicAudioCSource.volume = SetManager.Instance.MusicVolume;
		//如果静音则直接退出，不再继续执行后面语句
		if (Mute == true) return;
		
		musicAudioCSource.Play();
	}

	//停止背景音乐
	public void StopBGM()
	{
		musicAudioCSource.clip = null;
		musicAudioCSource.Stop();
	}

	public void PlayBGM()
	{
		// After StopBGM the clip is null, so this does nothing until PlayBGM(name) sets a clip.
		if (musicAudioCSource.clip)
		{
			if (Mute == false)
			{
				musicAudioCSource.Play();
			}
			else
			{
				musicAudioCSource.Stop();
			}
		}

	}

	#endregion
}
