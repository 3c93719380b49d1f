/*
 * Holds a singleton audio manager with three non-spatial AudioSources. Init must run before any
 * Play call. It sets Instance, creates a looping background source and two one-shot sources with
 * the given mute flags, and builds a name-to-clip dictionary from allClips. It also registers the
 * two one-shot sources in audioSources. Each Play method looks a clip up by name and returns early
 * when the gating source is muted.
 */
using UnityEngine;
using System.Collections.Generic;


public class AudioSourceManager: MonoBehaviour 
{
	public static AudioSourceManager Instance;
	public AudioClip[] allClips;
	public AudioSource BgmAudioSource;
	public AudioSource ButtonAudioSoure;
	public AudioSource GameSoundSource;
	/*所有的播放enemy声音和武器声音的audioSource*/
	public List<AudioSource> audioSources;

	//存储每一个声音的片段
	public Dictionary<string,AudioClip> SoundsDict;
	

	/// <summary>
	/// Sets the static Instance, so a later Init call replaces the previous instance.
	/// </summary>
	public  void Init(bool musicMute , bool soundMute)
	{
		
		//单例
		#region Init

		Instance=this;
		#endregion
		//分别初始化背景音乐，游戏动作音乐、其他动作音乐三个音频组件

		#region 三个音频组件

		BgmAudioSource = this.gameObject.AddComponent<AudioSource>();
		/*一个声音混合，取值范围0->1，即2维声音到3维声音的过度，
		0表示为绝对2维声音，1表示绝对3维声音*/
		BgmAudioSource.spatialBlend =0;
		// Only the background source follows musicMute; the other two follow soundMute.
		BgmAudioSource.mute =musicMute;
		BgmAudioSource.loop=true;
		ButtonAudioSoure = this.gameObject.AddComponent<AudioSource>();
		ButtonAudioSoure.spatialBlend =0;
		ButtonAudioSoure.mute = soundMute;
		ButtonAudioSoure.loop=false;
		GameSoundSource = this.gameObject.AddComponent<AudioSource>();
		GameSoundSource.spatialBlend =0;
		GameSoundSource.mute =soundMute;
		GameSoundSource.loop=false;

		#endregion
		//初始化声音字典
		#region 初始化声音字典

		SoundsDict=new Dictionary<string, AudioClip>();
		for (int i = 0; i < allClips.Length; i++) 
		{
			// Dictionary.Add throws if two clips in allClips share a name.
			SoundsDict.Add(allClips[i].name,allClips[i]);

		}

		#endregion
		//初始化声音组建
		#region 初始化声音组件

		audioSources = new List<AudioSource>();
		AddSource(ButtonAudioSoure);
		AddSource(GameSoundSource);
		#endregion
	}
	public void PlayBackGroundMusic(string bgmClicp)
	{
        if (BgmAudioSource.mute)
        {
            return;
        }
		// Looking up a name absent from SoundsDict throws KeyNotFoundException.
		BgmAudioSource.clip=SoundsDict[bgmClicp];
		BgmAudioSource.Play();
	}
	public void PlayButtonSound(string clip)
	{
        // This method plays on GameSoundSource and checks its mute flag, while PlayGameSound uses
        // ButtonAudioSoure; both start with the same soundMute value.
        if (GameSoundSource.mute)
        {
            return;
        }
		GameSoundSource.clip=SoundsDict[clip];
		//只播放一次
		GameSoundSource.Play();
	}
	public void PlayGameSound(string clip)
	{
        if (ButtonAudioSoure.mute)
        {
            return;
        }
		ButtonAudioSoure.clip=SoundsDict[clip];
		ButtonAudioSoure.Play();
	}
	//添加到音频组件
	public void AddSource(AudioSource aud)
	{
		// Re-adding a source already in the list is ignored, so repeated player loads do not
		// duplicate entries.
		if(audioSources.Contains(aud))
			return;
		
		audioSources.Add(aud);
	}
	//按照指定名字播放
	public void PlayAudio(AudioSource aud,string clipName)
	{
        // The gate is GameSoundSource's mute flag, not that of the source passed in.
        if (GameSoundSource.mute)
        {
            return;
        }
		aud.clip = SoundsDict[clipName];
		aud.Play();
	}
}
