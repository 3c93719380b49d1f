using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Reward bundle. Any field left unset is zero.
/// </summary>
public class Award 
{
    public int coins = 0;//金币
    public int medikit = 0;//治疗
    public int weaponid;//枪械
    public int mapid;//关卡
}
