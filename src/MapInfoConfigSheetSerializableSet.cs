using UnityEngine;

/// <summary>
/// Map sheet asset, loaded from Resources by GameDataGet.
/// </summary>
public class MapInfoConfigSheetSerializableSet : ScriptableObject
{
    public MapInfoConfigSheet[] MapInfoConfigs;
}
