using UnityEngine;

/// <summary>
/// Weapon sheet asset, loaded from Resources by GameDataGet.
/// </summary>
public class WeaponInfoConfigSheetSerializableSet : ScriptableObject
{
    public WeaponInfoConfigSheet[] WeaponInfoConfigs;
}
