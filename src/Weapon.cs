/*
 * Models one weapon. The id constructor loads the name, price, max level and max-upgrade price
 * from GameDataGet, and reads the lock flag, the equip flag and four upgrade levels from
 * preferences keyed by a constant plus the id. The name-only constructor builds an unlocked,
 * equipped weapon at level 0. Setters save each change, and the level setters reject values above
 * the weapon's level. The stat properties look up current, next and maximum values and next-step
 * prices from GameDataGet by id and upgrade level.
 */
using UnityEngine;

public class Weapon
{
    public const string CONST_WEAPON_LOCKED = "CONST_WEAPON_LOCKED";
    public const string CONST_WEAPON_EQU = "CONST_WEAPON_EQU";
    const string str_fireRateLevel = "str_fireRateLevel";
    const string str_damageLevel = "str_damageLevel";
    const string str_magazineSizeLevel = "str_magazineSizeLevel";
    const string str_accuracyLevel = "str_accuracyLevel";
    /// <summary>
    /// Suffix for every preference key, so each weapon's settings are stored apart; for example,
    /// weapon 3 keeps its damage level under str_damageLevel3.
    /// </summary>
    int id;
    bool locked;
    bool equ;//是否装备上
    /// <summary>
    /// Highest upgrade level for each of the four stats, and the cap that the level setters
    /// enforce.
    /// </summary>
    int level;
    #region  curr待存储
    /// <summary>
    /// Current upgrade level of each stat, each kept at or below level.
    /// </summary>
    int damageLevel;
    int fireRateLevel;
    int accuracyLevel;
    int magazineSizeLevel;
    #endregion
    public Weapon(int weaponid)
    {
        this.id = weaponid;
        WeaponData data = GameDataGet.Instance.GetWeaponData(weaponid);
        this.WeaponName = data.weaponName;
        this.Price = data.weaponPrice;
        this.level = data.level;
        this.UpMaxPrice = data.upmaxprice;
        // A weapon with no stored flags starts locked and unequipped.
        locked = UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_WEAPON_LOCKED + id, true);
        equ = UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_WEAPON_EQU + id, false);
        this.accuracyLevel = UitlPlayerPrefabs.PlayerPrefs.GetInt(str_accuracyLevel + id, 0);
        this.damageLevel = UitlPlayerPrefabs.PlayerPrefs.GetInt(str_damageLevel + id, 0);
        this.fireRateLevel = UitlPlayerPrefabs.PlayerPrefs.GetInt(str_fireRateLevel + id);
        this.magazineSizeLevel = UitlPlayerPrefabs.PlayerPrefs.GetInt(str_magazineSizeLevel + id, 0);
    }
    /// <summary>
    /// WeaponManager uses this for the grenade; it reads nothing from storage or from GameDataGet.
    /// </summary>
    public Weapon(string name)
    {
        WeaponName = name;
        level = 0;
        locked = false;
        equ = true;
    }
    #region  property 属性
    public string WeaponName { get; private set; }
    public bool Locked
    {
        get { return locked; }
        set
        {
            // Skips the write when the value is unchanged, while Equ below writes on every set.
            if (locked == value) return;
            locked = value;
            UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_WEAPON_LOCKED + id, value);
        }
    }
    public bool Equ
    {
        get { return equ; }
        set
        {
            equ = value; UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_WEAPON_EQU + id, value);
        }
    }
    public int Price { get; private set; }
    public int UpMaxPrice { get; private set; }
    /// <summary>
    /// Read-only, because the max level comes from weapon data and is never stored.
    /// </summary>
    public int Level { get { return level; } }
    #endregion

    #region  等级
    #region  currLevel
    public int DamageLevel
    {
        get { return damageLevel; }
        set
        {
            // A value above level is ignored and the old one stays; for example, with level 5,
            // setting DamageLevel to 6 changes nothing.
            if (value > level) return;
            damageLevel = value; UitlPlayerPrefabs.PlayerPrefs.SetInt(str_damageLevel + id, value);
        }
    }
    public int FireRateLevel
    {
        get { return fireRateLevel; }
        set
        {
            if (value > level) return;
            fireRateLevel = value; UitlPlayerPrefabs.PlayerPrefs.SetInt(str_fireRateLevel + id, value);
        }
    }
    public int AccuracyLevel
    {
        get { return accuracyLevel; }
        set
        {
            if (value > level) return;
            accuracyLevel = value; UitlPlayerPrefabs.PlayerPrefs.SetInt(str_accuracyLevel + id, value);
        }
    }
    public int MagazineSizeLevel
    {
        get { return magazineSizeLevel; }
        set
        {
            if (value > level) return;
            magazineSizeLevel = value; UitlPlayerPrefabs.PlayerPrefs.SetInt(str_magazineSizeLevel + id, value);
        }
    }
    /// <summary>
    /// These flags compare with &gt;=, so each turns true once its stat reaches level; at level 0
    /// all four are true from the start.
    /// </summary>
    public bool DamageMax { get { return damageLevel>= level; } }
    public bool FireRateMax { get { return fireRateLevel >=level; } }
    public bool AccuracyMax { get { return accuracyLevel >= level; } }
    public bool MagazineSizeMax { get { return magazineSizeLevel >= level; } }
    public void UpToMax()
    {//升到满级
        // Each raise goes through its setter, so it is also saved, and stats already at level are
        // not rewritten.
        if (DamageLevel < level) DamageLevel = level;
        if (FireRateLevel < level) FireRateLevel = level;
        if (AccuracyLevel < level) AccuracyLevel = level;
        if (MagazineSizeLevel < level) MagazineSizeLevel = level;
    }
    /// <summary>
    /// True only when all four stats have reached level.
    /// </summary>
    public bool AllMax
    {
        get
        {
            if (DamageMax && FireRateMax && AccuracyMax && MagazineSizeMax) return true;
            return false;
        }
    }

    #endregion
    #region  value
    #region  伤害
    public int CurrentDamage
    {
        // The cast to int drops any fraction in the table value.
        get { return (int)GameDataGet.Instance.GetWeaponInfoDamage(id, DamageLevel).theValue; }
    }
    public int NextDamage
    {
        // Reads the table entry one above the current level; for example, at DamageLevel 2 it
        // returns the level-3 value.
        get { return (int)GameDataGet.Instance.GetWeaponInfoDamage(id, DamageLevel + 1).theValue; }
    }
    public int NextDamagePrice
    {
        // Price of the next damage step, taken from that same entry one level up.
        get { return GameDataGet.Instance.GetWeaponInfoDamage(id, DamageLevel + 1).price; }
    }
    public int MaxDamage
    {
        // Uses the weapon's level rather than the current one, which gives the fully upgraded
        // value.
        get { return (int)GameDataGet.Instance.GetWeaponInfoDamage(id, level).theValue; }
    }
    #endregion
    #region  射速
    public float CurrentFireRate
    {
        // Fire rate and accuracy keep the float table value, while damage and magazine size are
        // cast to int.
        get { return GameDataGet.Instance.GetWeaponInfoFireRate(id, FireRateLevel).theValue; }
    }
    public float NextFireRate
    {
        get { return GameDataGet.Instance.GetWeaponInfoFireRate(id, FireRateLevel + 1).theValue; }
    }
    public int NextFireRatePrcie
    {
        get { return GameDataGet.Instance.GetWeaponInfoFireRate(id, FireRateLevel + 1).price; }
    }
    public float MaxFireRate
    {
        get { return GameDataGet.Instance.GetWeaponInfoFireRate(id, level).theValue; }
    }
    #endregion
    #region 精准度
    public float CurrentAccuracy
    {
        get { return GameDataGet.Instance.GetWeaponInfoAccuracy(id, AccuracyLevel).theValue; }
    }
    public float NextAccuracy
    {
        get { return GameDataGet.Instance.GetWeaponInfoAccuracy(id, AccuracyLevel + 1).theValue; }
    }
    public int NextAccuracyPrice
    {
        get { return GameDataGet.Instance.GetWeaponInfoAccuracy(id, AccuracyLevel + 1).price; }
    }
    public float MaxAccuracy
    {
        get { return GameDataGet.Instance.GetWeaponInfoAccuracy(id, level).theValue; }
    }
    #endregion
    #region 弹匣
    public int CurrentMagazineSize
    {
        // The magazine size is cast to int, like damage.
        get { return (int)GameDataGet.Instance.GetWeaponInfoMagazineSize(id, MagazineSizeLevel).theValue; }
    }
    public int NextMagazineSize
    {
        get { return (int)GameDataGet.Instance.GetWeaponInfoMagazineSize(id, MagazineSizeLevel + 1).theValue; }
    }
    public int NextMagazineSizePrice
    {
        get { return GameDataGet.Instance.GetWeaponInfoMagazineSize(id, MagazineSizeLevel + 1).price; }
    }
    public int MaxMagazineSize
    {
        get { return (int)GameDataGet.Instance.GetWeaponInfoMagazineSize(id, level).theValue; }
    }
    #endregion
    #endregion
    #endregion
}
