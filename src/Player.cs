/*
 * Holds the player's coins, medikits and grenades. It loads them from UitlPlayerPrefabs when
 * constructed and writes each one back whenever its property is set.
 */
using UnityEngine;

public class Player{

    public const string CONST_COINS = "CONST_COINS";
    public const string CONST_MEDIKIT = "CONST_MEDIKIT";
    public const string CONST_GRENADE = "CONST_GRENADE";

    public Player()
    {
        this.coins = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_COINS, 0);
        // A first run with nothing saved starts with 0 coins, 2 medikits and 2 grenades.
        this.medikit = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_MEDIKIT, 2);
        this.grenade = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_GRENADE, 2);
    }


	int coins;
    public int Coins
    {
        get { return coins; }
        set {
            // No bounds are applied; whatever value is assigned is stored and saved.
            coins = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_COINS, value);
        }
    }
    int medikit;
    public int Medikit
    {
        get { return medikit; }
        set {
            medikit = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_MEDIKIT, value);
        }
    }

    int grenade;
    public int Grenade
    {
        get { return grenade; }
        set
        {
            grenade = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_GRENADE, value);
        }
    }



}
