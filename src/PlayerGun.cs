using UnityEngine;

/// <summary>
/// A gun the player carries. weaponName matches the weapon sheet (the grenade's is "Grenade");
/// Init takes the weapon's equip flag and current upgraded stats and fills the magazine.
/// </summary>
public class PlayerGun : MonoBehaviour
{
    public string weaponName;
    public bool equ;
    public float damage;
    public float fireRate;
    public float accuracy;
    public int magazineSize;
    public int currentAmmo;
    public int magsRemaining;

    public void Init(Weapon weapon)
    {
        equ = weapon.Equ;
        damage = weapon.CurrentDamage;
        fireRate = weapon.CurrentFireRate;
        accuracy = weapon.CurrentAccuracy;
        magazineSize = weapon.CurrentMagazineSize;
        currentAmmo = magazineSize;
    }
}
