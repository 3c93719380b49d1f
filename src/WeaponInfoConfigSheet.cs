/// <summary>
/// One row of the weapon sheet: one upgrade level of one weapon. Each stat holds the upgrade price
/// at index 0 and the value at index 1; price and maxPrice are read from a weapon's first row.
/// </summary>
[System.Serializable]
public class WeaponInfoConfigSheet
{
    public int weaponid;
    public string weaponname;
    public int price;
    public int maxPrice;
    public int[] damage;
    public float[] fireRate;
    public float[] accuracy;
    public int[] magazineSize;
}
