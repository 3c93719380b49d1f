/// <summary>
/// One row of the map sheet; the row index is the map id. reward is [min, max] coins for a win.
/// </summary>
[System.Serializable]
public class MapInfoConfigSheet
{
    public int sceneid;
    public int levelid;
    public GameMode mode;
    public int passTime;
    public int passTimeTarget;
    public int killTarget;
    public int headShootTarget;
    public int[] reward;
}
