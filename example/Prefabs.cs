// The host plays the engine's part: these are the prefab assets the game instantiates, built in code
// (blank art, silent sound) with the components and inspector wiring the scripts expect.
using System.Collections.Generic;
using ParagonAI;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Holds the prefab objects as static fields; Build fills them and the Scenes builders read them,
/// so Build runs first in Scenes.Register.
/// </summary>
public static class Prefabs
{
    public static GameObject Player;
    public static GameObject Ally;
    public static GameObject Enemy;
    public static GameObject Bomb;
    public static GameObject Hostage;
    public static GameObject Bullet;
    public static GameObject GrenadeEnemy;
    public static GameObject BulletMark;
    public static GameObject Tile;
    /// <summary>
    /// Index 0, 1 and 2 hold the prefabs named Shell1, Shell2 and Shell3, which Scenes.Play passes
    /// to ShellPool in that order.
    /// </summary>
    public static Rigidbody[] Shells;
    public static MessageAni Toast;

    public static void Build()
    {
        Player = MakePlayer();
        // The teams mirror each other: an ally is team 1 against team 2 and an enemy the reverse,
        // so allies share the player's team 1.
        Ally = Soldier("Ally", 1, 2);
        Enemy = Soldier("Enemy", 2, 1);

        Bomb = EngineHost.Prefab("Bomb");
        Bomb.AddComponent<BombObject>().time = 3;
        Bomb.AddComponent<MapMarker>();
        Trigger(Bomb, 2);

        Hostage = EngineHost.Prefab("Hostage");
        Hostage hostage = Hostage.AddComponent<Hostage>();
        hostage.ani = Hostage.AddComponent<Animator>();
        hostage.agent = Hostage.AddComponent<NavMeshAgent>();
        // Two bone rigidbodies stacked on the hostage, i = 0 at height 0.8 and i = 1 at 1.6; being
        // kinematic, gravity and forces do not move them.
        hostage.rigs = new Rigidbody[2];
        for (int i = 0; i < 2; i++)
        {
            hostage.rigs[i] = Scenes.Obj("Bone" + i, Hostage.transform, new Vector3(0, 0.8f * (i + 1), 0)).AddComponent<Rigidbody>();
            hostage.rigs[i].isKinematic = true;
        }
        Trigger(Hostage, 1.5f);

        Bullet = EngineHost.Prefab("Bullet");
        GrenadeEnemy = EngineHost.Prefab("GrenadeEnemy");
        GrenadeEnemy.AddComponent<GrenadeScript>();
        BulletMark = EngineHost.Prefab("BulletMark");
        Shells = new Rigidbody[3];
        for (int i = 0; i < 3; i++)
        {
            Shells[i] = EngineHost.Prefab("Shell" + (i + 1)).AddComponent<Rigidbody>();
        }

        // The toast is a UI object (RectTransform), so it sits under an asset root.
        GameObject toast = Scenes.Node("Toast", EngineHost.Prefab("ToastAsset").transform);
        // The position curve rises from 0 to 1 while the alpha curve falls from 1 to 0, so at 0.5
        // both evaluate to 0.5.
        Toast = toast.AddComponent<MessageAni>();
        Toast.rct = toast.transform as RectTransform;
        Toast.positionAc = AnimationCurve.Linear(0, 0, 1, 1);
        Toast.alphaAc = AnimationCurve.Linear(0, 1, 1, 0);
        Toast.img = toast.AddComponent<Image>();
        Toast.txt = Scenes.Txt("txtToast", toast.transform);

        // The tile prefab is named img, and Scenes.Register also registers it as the resource img;
        // its ImageView gets a Number text child as t.
        Tile = EngineHost.Prefab("img");
        Tile.AddComponent<Image>();
        Tile.AddComponent<Button>();
        Tile.AddComponent<ImageView>().t = Scenes.Txt("Number", Tile.transform);
    }

    // The weapon names in id order, as GameDataGet counts them (the data sheet, not a scene object).
    public static List<string> WeaponNames()
    {
        List<string> names = new List<string>();
        foreach (WeaponInfoConfigSheet row in Resources.Load<WeaponInfoConfigSheetSerializableSet>("WeaponInfoConfigSheetSerializableSet").WeaponInfoConfigs)
        {
            // A row is taken only when its weaponid equals the count of names so far, so list
            // index equals weapon id; ids 0, 1, 1, 2 give three names, ids 0, 2, 1 give two
            // because 2 comes when one name is held.
            if (row.weaponid == names.Count)
            {
                names.Add(row.weaponname);
            }
        }
        return names;
    }

    /// <summary>
    /// The player is tagged Player, is team 1 against team 2, and its camera child 0.6 above the
    /// root becomes the health controller's CameraAnim.
    /// </summary>
    static GameObject MakePlayer()
    {
        GameObject player = EngineHost.Prefab("Player");
        player.tag = "Player";
        player.AddComponent<SphereCollider>().radius = 1;
        TargetScript target = player.AddComponent<TargetScript>();
        target.myTeamID = 1;
        target.enemyTeamsIDs = new[] { 2 };
        HealthController health = player.AddComponent<HealthController>();
        health.maxHP = 100;
        player.AddComponent<MoveController>();
        health.cameraAnim = Scenes.Obj("Camera", player.transform, new Vector3(0, 0.6f, 0)).AddComponent<CameraAnim>();

        GameObject weapons = Scenes.Obj("WeaponsManager", player.transform, Vector3.zero);
        // Deactivated before WeaponsManager is added, so under Unity's rules its Awake waits for
        // activation, after weaponList and Grenade below are filled.
        weapons.SetActive(false);
        WeaponsManager manager = weapons.AddComponent<WeaponsManager>();
        manager.weaponList = new List<PlayerGun>();
        // One gun per weapon name, so list positions follow weapon ids; the grenade is kept apart
        // in Grenade, not in the list.
        foreach (string name in WeaponNames())
        {
            manager.weaponList.Add(Gun(name, weapons.transform));
        }
        manager.Grenade = Gun("Grenade", weapons.transform);

        PlayerAudioManager audio = player.AddComponent<PlayerAudioManager>();
        // Each AddComponent call adds a new AudioSource, so the six fields get six separate
        // sources on the player root.
        audio.damageSource = player.AddComponent<AudioSource>();
        audio.footstepsSource = player.AddComponent<AudioSource>();
        audio.weaponFarSource = player.AddComponent<AudioSource>();
        audio.weaponNearSource = player.AddComponent<AudioSource>();
        audio.heartSource = player.AddComponent<AudioSource>();
        audio.BulletSource = player.AddComponent<AudioSource>();

        Transform canvas = Scenes.Node("Canvas", player.transform, true).transform;
        canvas.gameObject.AddComponent<PlayControll>().txtGrenade = Scenes.Txt("txtGrenade", canvas);
        canvas.gameObject.AddComponent<TouchMove>();
        canvas.gameObject.AddComponent<TouchRotate>();
        return player;
    }

    static PlayerGun Gun(string name, Transform parent)
    {
        PlayerGun gun = Scenes.Obj(name, parent, Vector3.zero).AddComponent<PlayerGun>();
        gun.weaponName = name;
        return gun;
    }

    // An AI soldier of ParagonAI: base, gun with its muzzle, animation, health, hit surface.
    static GameObject Soldier(string name, int team, int enemyTeam)
    {
        GameObject soldier = EngineHost.Prefab(name);
        soldier.AddComponent<SphereCollider>().radius = 0.6f;
        TargetScript target = soldier.AddComponent<TargetScript>();
        target.myTeamID = team;
        target.enemyTeamsIDs = new[] { enemyTeam };
        // The eye is 1.6 above the soldier's root; the muzzle below is 1.5 up and 0.6 forward.
        target.eyeTransform = Scenes.Obj("Head", soldier.transform, new Vector3(0, 1.6f, 0)).transform;
        BaseScript ai = soldier.AddComponent<BaseScript>();
        AnimationScript anim = soldier.AddComponent<AnimationScript>();
        HealthScript health = soldier.AddComponent<HealthScript>();
        GunScript gun = soldier.AddComponent<GunScript>();
        gun.bulletSpawn = Scenes.Obj("bulletSpawn", soldier.transform, new Vector3(0, 1.5f, 0.6f)).transform;
        gun.bulletSpawn.gameObject.AddComponent<AudioSource>();
        // ~0 sets every bit, so the mask includes all layers.
        gun.layerMask = ~0;
        // The four AI scripts get their references to each other here, gun and animation pointing
        // at each other both ways.
        gun.myAIBaseScript = ai;
        gun.animationScript = anim;
        anim.gunScript = gun;
        health.myAIBaseScript = ai;
        ai.healthScript = health;
        ai.gunScript = gun;
        ai.myTargetScript = target;
        ai.animationScript = anim;
        soldier.AddComponent<Surface>().damageBase = health;
        return soldier;
    }

    /// <summary>
    /// Adds one more SphereCollider, set as a trigger with the given radius, beside any collider
    /// already there.
    /// </summary>
    static void Trigger(GameObject go, float radius)
    {
        SphereCollider col = go.AddComponent<SphereCollider>();
        col.isTrigger = true;
        col.radius = radius;
    }
}
