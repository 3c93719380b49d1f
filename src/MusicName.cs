/*
 * String keys for sounds, kept as constants so callers share one spelling. Each key's value is the
 * same as its constant's name.
 */
using UnityEngine;

public class MusicName 
{
    public const string BGM = "BGM";
    public const string GameStart = "GameStart";
    public const string GameOver = "GameOver";
    public const string ButtonClick = "ButtonClick";
    public const string FollowMe = "FollowMe";
    public const string HeadShoot = "HeadShoot";
    public const string pain_small = "pain_small";
    public const string Gift = "Gift";//2018-06-07 奖励
    public const string WeaponUpMax = "WeaponUpMax";//2018-06-07 满级声音 
    public const string WeaponUpOnce = "WeaponUpOnce";//2018-06-07 武器升级
}
