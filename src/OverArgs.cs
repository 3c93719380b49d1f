/*
 * Result data for a finished level: the win flag, kills, headshots and time, each with its target,
 * plus coin amounts and a finish flag per goal.
 */
using UnityEngine;


public class OverArgs
{
    public bool isWin;
    public int killedNum;
    public int killedCoins;
    public int killedTarget;
    public int headShootNum;
    public int headShootCoins;
    public int headTarget;
    public int time;
    public int timeTarget;
    public int RewardCoins;
    public bool killedFinish;
    public bool headShootFinish;
    public bool timeFinish;
}
