/*
 * Holds the music and sound mute flags, the sensitivity and the ShowRateNum value. It reads them
 * from stored preferences when it is built, with the defaults false, false, 0.08 and 0, and writes
 * each value back through UitlPlayerPrefabs whenever its property is set.
 */
using UnityEngine;

public class Set
{
    /// <summary>
    /// Preference keys; the stored values are found by these exact strings.
    /// </summary>
    public const string CONST_MUSIC = "CONST_MUSIC";
    public const string CONST_SOUND = "CONST_SOUND";
    public const string CONST_SENSITIVITY = "CONST_SENSITIVITY";
    public const string CONST_SHOWRATENUM = "CONST_SHOWRATENUM";
    bool musicMute;
    bool soundMute;
    float sensitivity;
    int showRateNum;
    public Set()
    {
        musicMute = UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_MUSIC, false);
        soundMute = UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_SOUND, false);
        sensitivity = UitlPlayerPrefabs.PlayerPrefs.GetFloat(CONST_SENSITIVITY, 0.08f);
        showRateNum= UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_SHOWRATENUM, 0);
    }
    public bool MusicMute
    {
        set
        {
            // The mute setters write to storage only when the value changes, while Sensitivity and
            // ShowRateNum write on every set.
            if (musicMute != value) { musicMute = value; UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_MUSIC, value); }
        }
        get { return musicMute; }
    }
    public bool SoundMute
    {
        set
        {
            if (soundMute!=value) { soundMute = value; UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_SOUND, value); }
        }
        get { return soundMute; }
    }
    public float Sensitivity
    {
        set
        {
            sensitivity = value; UitlPlayerPrefabs.PlayerPrefs.SetFloat(CONST_SENSITIVITY, value);
        }
        get { return sensitivity; }
    }
    public int ShowRateNum
    {
        set
        {
            showRateNum = value; UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_SHOWRATENUM, showRateNum);
        }
        get { return showRateNum; }
    }
}
