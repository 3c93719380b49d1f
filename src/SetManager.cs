/*
 * Registers itself as the static Instance and forwards each setting to one Set. It also applies
 * the mute flags to the AudioSourceManager's background source and to each source in its list.
 */
using UnityEngine;

public class SetManager
{
    public static SetManager Instance;
    Set set;
    public SetManager()
    {
        Instance = this;
        set = new Set();
    }
    public bool MusicMute
    {
        set { set.MusicMute = value;  }
        get { return set.MusicMute; }
    }
    public bool SoundMute
    {
        set
        {
            set.SoundMute = value;
        }
        get { return set.SoundMute; }
    }
    public float Sensitivity
    {
        set
        {
            set.Sensitivity = value;
        }
        get { return set.Sensitivity; }
    }
    public int ShowRateNum
    {
        set
        {
            set.ShowRateNum =value;
        }
        get { return set.ShowRateNum; }
    }
    /// <summary>
    /// Changing a mute flag does not affect audio by itself; these apply methods must be called
    /// afterwards.
    /// </summary>
    public void SetBackGroundMusic()
    {
        AudioSourceManager.Instance.BgmAudioSource.mute = MusicMute;
    }

    public void SetButtonSound()
    {
        for (int i = 0; i < AudioSourceManager.Instance.audioSources.Count; i++)
        {
            AudioSourceManager.Instance.audioSources[i].mute = SoundMute;
        }
    }


}
