/// <summary>
/// Match mode of a map, read from the map sheet.
/// </summary>
public enum GameMode
{
    Bomb,
    Kill,
    Team,
    Life,
    Rescue
}
