using UnityEngine;

/// <summary>
/// The player's sound sources; GameControll adds them to AudioSourceManager so the sound mute
/// reaches them.
/// </summary>
public class PlayerAudioManager : MonoBehaviour
{
    public AudioSource damageSource;
    public AudioSource footstepsSource;
    public AudioSource weaponFarSource;
    public AudioSource weaponNearSource;
    public AudioSource heartSource;
    public AudioSource BulletSource;
}
