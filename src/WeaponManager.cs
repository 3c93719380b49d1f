/*
 * Builds one Weapon for each entry that GameDataGet counts, plus a separate grenade, and forces
 * the first weapon to be unlocked and equipped. It then queues every equipped weapon in list order
 * and makes the last one queued the current weapon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponManager
{
    public const  string CONST_FIRST = "CONST_FIRST";
    public static WeaponManager Instance;
    public List<Weapon> weaponList;
    public Weapon CurrentWeapon;
    public Queue<Weapon> equWeapons;
    public Weapon grenade;
    public WeaponManager()
    {
        Instance = this;
        weaponList = new List<Weapon>();
        equWeapons = new Queue<Weapon>();
        for (int i = GameDataGet.Instance.GetWeaponCount(), j = 0; j < i; j++)
        {
            Weapon weapon = new Weapon(j);   //初始化当前数据部分
            weaponList.Add(weapon);
        }
        grenade = new Weapon("Grenade");
        // Weapon 0 is always usable, so the queue below holds at least that weapon and
        // CurrentWeapon always ends up set.
        CurrentWeapon = weaponList[0];
        CurrentWeapon.Locked = false;
        CurrentWeapon.Equ = true;
        for (int i = 0; i < weaponList.Count; i++)
        {
            if (weaponList[i].Equ)
            {
                equWeapons.Enqueue(weaponList[i]);
                CurrentWeapon = weaponList[i];
            }
        }
    }
    public Weapon GetWeaponByName(string weaponName)
    {
        for (int i = 0; i < weaponList.Count; i++)
        {
            if (weaponList[i].WeaponName == weaponName)
            {
                return weaponList[i];
            }
        }
        Debug.LogError(" no gun");
        // An unknown name logs an error and falls back to the first weapon instead of returning
        // null.
        return weaponList[0];
    }
}
