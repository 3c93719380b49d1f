using UnityEngine;

/// <summary>
/// One weapon in the menu carousel: thevalue is the scroll position that centres it, weaponId the
/// weapon it shows.
/// </summary>
public class WeaponInfoItem : MonoBehaviour
{
    public float thevalue;
    public int weaponId;

    public void OnSelected()
    {
        WeaponManager.Instance.CurrentWeapon = WeaponManager.Instance.weaponList[weaponId];
    }
}
