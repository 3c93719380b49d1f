/// <summary>
/// Menu panel to return to after a match.
/// </summary>
public enum BackPanel
{
    MapPanel
}
