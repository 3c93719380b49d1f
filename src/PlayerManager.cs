/*
 * Registers itself as the static Instance and wraps one Player, exposing its coins, medikits and
 * grenades. The spending methods check the balance first and report whether the spend happened.
 */
using UnityEngine;

public class PlayerManager
{
    public static PlayerManager Instance;
    Player Player;
    public PlayerManager()
    {
        Instance = this;
        Player = new Player();
    }
    #region   coins操作
    public bool GetCoins(int coinsNum)
    {
        // Deducts only when the balance covers the cost; for example, with 30 coins, GetCoins(50)
        // leaves 30 and returns false.
        if (Player.Coins >= coinsNum) { Player.Coins -= coinsNum; return true; }
        return false;
    }
    public void AddCoins(int num)
    {
        Player.Coins += num;
    }
    public int Coins { get { return Player.Coins; } }
    #endregion

    #region  medikit操作
    public bool GetOneMedikit()
    {
        if (Player.Medikit >= 1) { Player.Medikit -= 1; return true; }
        return false;
    }
    public void AddMedikit(int num)
    {
        Player.Medikit += num;
    }
    public int Medikit { get { return Player.Medikit; } }
    #endregion

    #region  grenade操作
    public void AddGrenade(int num)
    {
        Player.Grenade += num;
    }
    public int Grenade
    {
        get { return Player.Grenade; }
        set { Player.Grenade = value; }
    }


    #endregion
}
