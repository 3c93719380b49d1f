using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guns the player carries in a match, and the grenade.
/// </summary>
public class WeaponsManager : MonoBehaviour
{
    public static WeaponsManager Instance;

    public List<PlayerGun> weaponList;
    public int currentWeapon;
    public PlayerGun Grenade;

    void Awake()
    {
        Instance = this;
    }
}
