// The host plays the engine's part: scenes are the engine's files, so the build list is made here
// in code, each scene with the objects, components and inspector wiring its scripts expect.
using System.Collections.Generic;
using System.Reflection;
using ParagonAI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code: Register names a builder per scene, and each builder creates that
/// scene's objects and wires their fields from Prefabs and the helper makers below.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Prefabs come first because the Menu and Play builders read Prefabs fields, and the img
        // resource below is Prefabs.Tile.
        Prefabs.Build();
        EngineHost.AddScene("HealthGameAdvice", () => new GameObject("HealthGameAdvice").AddComponent<HealthGameAdvice>());
        EngineHost.AddScene("Loading", Loading);
        EngineHost.AddScene("Menu", Menu);
        EngineHost.AddScene("LoadImg", LoadImgScene);
        // Play0 to Play3 all use the same Play builder, so those four scenes get identical
        // contents.
        for (int i = 0; i < 4; i++)
        {
            EngineHost.AddScene("Play" + i, Play);
        }
        EngineHost.AddScene("Puzzle", Puzzle);
        EngineHost.RegisterResource("img", Prefabs.Tile);
    }

    // A plain object under parent (null for a root) at a local position.
    public static GameObject Obj(string name, Transform parent, Vector3 localPos)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Parented before the position is set, so localPos is measured from the parent; false
            // keeps local values instead of preserving a world position.
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = localPos;
        return go;
    }

    // A UI object (RectTransform) without components.
    public static GameObject Node(string name, Transform parent, bool active = true)
    {
        // Created with a RectTransform, which UI casts rely on, such as Prefabs.Toast.rct.
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        // Activity is set after parenting; with active false the node and any children added later
        // stay inactive in the hierarchy.
        go.SetActive(active);
        return go;
    }

    // A UI object named name with one component T.
    public static T UI<T>(string name, Transform parent) where T : Component
    {
        return Node(name, parent).AddComponent<T>();
    }

    public static Text Txt(string name, Transform parent, string text = "")
    {
        Text t = UI<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image Img(string name, Transform parent, bool active = true)
    {
        Image img = UI<Image>(name, parent);
        // The Image is added first, so with active false it exists but sits on an inactive object.
        img.gameObject.SetActive(active);
        return img;
    }

    public static Button Btn(string name, Transform parent)
    {
        Button btn = UI<Button>(name, parent);
        // Every button gets an Image on the same object.
        btn.gameObject.AddComponent<Image>();
        return btn;
    }

    public static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            // Names run from name0 upward: Sprites("map", 4) gives map0 to map3, each a bare
            // Sprite with only its name set.
            sprites[i] = new Sprite { name = name + i };
        }
        return sprites;
    }

    static void Loading()
    {
        GameObject splash = Node("Loading", null);
        // Alpha 1 makes the splash group fully opaque at start.
        splash.AddComponent<CanvasGroup>().alpha = 1;
        splash.AddComponent<Loading>();
        Img("Logo", splash.transform);
    }

    static void Menu()
    {
        GameObject rootGo = new GameObject("GameRoot");
        AudioSourceManager audio = rootGo.AddComponent<AudioSourceManager>();
        List<AudioClip> clips = new List<AudioClip>();
        // One silent clip per public static field of MusicName, named by the field's constant;
        // GetRawConstantValue needs const fields, and the cast needs them to be strings.
        foreach (FieldInfo f in typeof(MusicName).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            // Each clip is 1 sample long, mono, 44100 Hz and not streamed.
            clips.Add(AudioClip.Create((string)f.GetRawConstantValue(), 1, 1, 44100, false));
        }
        audio.allClips = clips.ToArray();
        GameRoot root = rootGo.AddComponent<GameRoot>();
        root.PlayerGameObject = Prefabs.Player;
        root.AIteam1 = Prefabs.Ally;
        root.AIteam2 = new[] { Prefabs.Enemy };
        root.bombGameObject = Prefabs.Bomb;
        root.hostageObject = Prefabs.Hostage;
        root.MapName = new[] { "Desert", "Town", "Harbour", "Base" };
        root.mapSprites = Sprites("map", 4);

        Transform canvas = Node("Canvas", null).transform;
        MenuPanel menu = UI<MenuPanel>("MenuPanel", canvas);
        menu.UIGameObject = Node("MenuUI", menu.transform);
        Transform ui = menu.UIGameObject.transform;
        menu.txtCoins = Txt("txtCoins", ui);
        menu.txtMedikit = Txt("txtMedikit", ui);
        menu.txtGrenade = Txt("txtGrenade", ui);
        menu.btnSign = Btn("btnSign", ui);
        menu.btnSet = Btn("btnSet", ui);

        Sign sign = UI<Sign>("Sign", canvas);
        sign.btnSign = Btn("btnGet", sign.transform);
        sign.btnClose = Btn("btnClose", sign.transform);
        // Seven day slots along x at i*120 - 360, so -360, -240 ... 360, centred on 0; Geteds[i]
        // is the Geted image inside slot i.
        sign.Geteds = new Image[7];
        for (int i = 0; i < 7; i++)
        {
            Transform slot = Img("Day" + (i + 1), sign.transform).transform;
            slot.localPosition = new Vector3(i * 120 - 360, 0, 0);
            sign.Geteds[i] = Img("Geted", slot);
        }
        sign.selected = Img("selected", sign.transform).gameObject;
        menu.sign = sign;

        SetPanel set = UI<SetPanel>("SetPanel", canvas);
        // Unlike MenuUI, the settings UI starts inactive.
        set.UIGameObject = Node("SetUI", set.transform, false);
        Transform setUi = set.UIGameObject.transform;
        set.btnSound = Btn("btnSound", setUi);
        set.btnMusic = Btn("btnMusic", setUi);
        set.btnSetClose = Btn("btnSetClose", setUi);
        set.imgSound = Img("imgSound", set.btnSound.transform);
        set.imgMusic = Img("imgMusic", set.btnMusic.transform);
        set.txtSound = Txt("txtSound", setUi, "Sound");
        set.txtMusic = Txt("txtMusic", setUi, "Music");
        set.SensitivitySlider = UI<Slider>("SensitivitySlider", setUi);
        set.SensitivitySlider.maxValue = 5;
        set.off = new Sprite { name = "off" };
        set.on = new Sprite { name = "on" };
        // Persistent listener of the scene: the settings button opens the settings panel.
        menu.btnSet.onClick.AddListener(set.Show);

        MessageWindow message = UI<MessageWindow>("MessageWindow", canvas);
        message.tanchang = Img("tanchang", message.transform).gameObject;
        // The cancel button sits inside tanchang, not on the window itself.
        message.btnCanel = Btn("btnCanel", message.tanchang.transform);
        message.tusi = Prefabs.Toast;
        menu.messageWindow = message;

        TouchMap map = UI<TouchMap>("WorldMap", canvas);
        map.minX = -500;
        map.maxX = 500;
        map.minY = -300;
        map.maxY = 300;
        // One map tile per row of the map sheet; MenuPanel.Start then reads MapManager.mapList at
        // each of these indices.
        int mapCount = Resources.Load<MapInfoConfigSheetSerializableSet>("MapInfoConfigSheetSerializableSet").MapInfoConfigs.Length;
        menu.mapItems = new MapInfoItem[mapCount];
        for (int i = 0; i < mapCount; i++)
        {
            MapInfoItem item = UI<MapInfoItem>("Map" + i, map.transform);
            // Tiles zigzag: x = i*160 - 320 and y = (i % 2)*120, so map0 is at (-320, 0), map1 at
            // (-160, 120) and map2 at (0, 0).
            item.transform.localPosition = new Vector3(i * 160 - 320, (i % 2) * 120, 0);
            item.mapSprice = Img("mapSprice", item.transform);
            item.clikc = Btn("clikc", item.transform);
            item.level = Txt("level", item.transform);
            item.stars = new Image[3];
            for (int s = 0; s < 3; s++)
            {
                item.stars[s] = Img("star" + s, item.transform);
                item.stars[s].color = Color.gray;
            }
            item.locked = Img("locked", item.transform).gameObject;
            menu.mapItems[i] = item;
        }

        SelectedWeapon carousel = UI<SelectedWeapon>("SelectedWeapon", canvas);
        carousel.rect = carousel.gameObject.AddComponent<ScrollRect>();
        carousel.imgSelected = Img("imgSelected", carousel.transform).transform;
        Transform content = Node("Content", carousel.transform).transform;
        // Items follow WeaponNames order, so weaponId equals the item's position and the sheet's
        // weapon id.
        List<string> weapons = Prefabs.WeaponNames();
        carousel.imgs = new List<WeaponInfoItem>();
        for (int i = 0; i < weapons.Count; i++)
        {
            WeaponInfoItem item = UI<WeaponInfoItem>(weapons[i], content);
            item.gameObject.AddComponent<Image>();
            item.transform.localPosition = new Vector3(i * 200, 0, 0);
            item.weaponId = i;
            // thevalue spreads items evenly over 0..1: five weapons give 0, 0.25, 0.5, 0.75, 1;
            // with one weapon the guard gives 0 instead of 0/0, which is NaN for floats.
            item.thevalue = weapons.Count > 1 ? i / (float)(weapons.Count - 1) : 0;
            carousel.imgs.Add(item);
        }
    }

    static void LoadImgScene()
    {
        Image background = Img("LoadImg", Node("Canvas", null).transform);
        LoadImg load = background.gameObject.AddComponent<LoadImg>();
        load.imgload = Img("imgload", background.transform);
        // A separate set of four sprites named map0 to map3, not the ones GameRoot holds.
        load.mapSprite = Sprites("map", 4);
    }

    static void Play()
    {
        GameMgr mgr = new GameObject("GameMgr").AddComponent<GameMgr>();
        // Three levels, Level1 to Level3, as children of GameMgr; MakeLevel leaves each one
        // inactive.
        mgr.levels = new Level[3];
        for (int i = 0; i < 3; i++)
        {
            mgr.levels[i] = MakeLevel("Level" + (i + 1), mgr.transform);
        }
        new GameObject("ControllerScript").AddComponent<ControllerScript>();
        BulletPool bullets = new GameObject("BulletPool").AddComponent<BulletPool>();
        bullets.bullet = Prefabs.Bullet;
        bullets.maxBulletNum = 10;
        ShellPool shells = new GameObject("ShellPool").AddComponent<ShellPool>();
        shells.Shell1 = Prefabs.Shells[0];
        shells.Shell2 = Prefabs.Shells[1];
        shells.Shell3 = Prefabs.Shells[2];
        // The chained assignment caps all three shell pools at 3.
        shells.maxShell1Num = shells.maxShell2Num = shells.maxShell3Num = 3;
        new GameObject("PoolManager").AddComponent<PoolManager>().prefabs = new[] { Prefabs.GrenadeEnemy };
        new GameObject("BulletMarkManager").AddComponent<BulletMarkManager>().bulletMark = Prefabs.BulletMark;

        Transform canvas = Node("Canvas", null).transform;
        GamePanel game = UI<GamePanel>("GamePanel", canvas);
        game.UIGameObject = Node("GameUI", game.transform);
        Transform ui = game.UIGameObject.transform;
        // The hit-direction marker starts hidden.
        game.HitDir = Img("HitDir", ui, false).gameObject;
        game.btnPause = Btn("btnPause", ui);
        game.btnMedikit = Btn("btnMedikit", ui);
        game.txtMedikit = Txt("txtMedikit", game.btnMedikit.transform);
        game.imgKilled = Img("imgKilled", ui);
        game.txtKilled = Txt("txtKilled", game.imgKilled.transform);
        game.imgTime = Img("imgTime", ui);
        game.txtTime = Txt("txtTime", game.imgTime.transform);
        // imgHp sits inside an HpBar image, and the HP text goes on HpBar (imgHp's parent), making
        // it a sibling of the fill image.
        game.imgHp = Img("imgHp", Img("HpBar", ui).transform);
        game.txtCurrntHp = Txt("txtCurrntHp", game.imgHp.transform.parent);
        game.imgHit = Img("imgHit", ui);
        // A clear colour leaves the hit overlay fully transparent until something changes it.
        game.imgHit.color = Color.clear;
        game.imgHeadShoot = Img("imgHeadShoot", ui, false);
        game.imgWave = Img("imgWave", ui, false);
        game.txtWave = Txt("txtWave", game.imgWave.transform);
        // The bomb and team progress groups start inactive, which hides their image and text
        // children too.
        Transform bomb = Node("BombProgress", ui, false).transform;
        game.imgBombProgress = Img("imgBombProgress", bomb);
        game.txtBombProgress = Txt("txtBombProgress", bomb);
        Transform team = Node("TeamProgress", ui, false).transform;
        game.imgTeamProgress = Img("imgTeamProgress", team);
        game.txtTeamProgress = Txt("txtTeamProgress", team);
        // Three damage texts, each hidden at start.
        game.txtDamages = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            game.txtDamages[i] = Txt("txtDamage" + i, ui);
            game.txtDamages[i].gameObject.SetActive(false);
        }

        PausePanel pause = UI<PausePanel>("PausePanel", canvas);
        pause.UIGameObject = Node("PauseUI", pause.transform, false);
        pause.btnResume = Btn("btnResume", pause.UIGameObject.transform);
        // Persistent listeners of the scene: resume closes the panel and resumes the match.
        pause.btnResume.onClick.AddListener(pause.Hide);
        // Added after Hide, so a click runs Hide and then ResumeGame, since UnityEvent calls
        // listeners in the order they were added.
        pause.btnResume.onClick.AddListener(mgr.ResumeGame);

        OverPanel over = UI<OverPanel>("OverPanel", canvas);
        over.UIGameObject = Node("OverUI", over.transform, false);
        Transform overUi = over.UIGameObject.transform;
        over.txtResult = Txt("txtResult", overUi);
        over.txtKilled = Txt("txtKilled", overUi);
        over.txtHeadShoot = Txt("txtHeadShoot", overUi);
        over.txtTime = Txt("txtTime", overUi);
        over.txtCoins = Txt("txtCoins", overUi);
        over.btnCollect = Btn("btnCollect", overUi);
    }

    // One layout of spawn points; the player stands at the origin facing +z, enemies 10-20 m ahead.
    static Level MakeLevel(string name, Transform parent)
    {
        GameObject go = Obj(name, parent, Vector3.zero);
        // Deactivated before Level is added, so under Unity's rules Level's Awake waits for
        // activation, after all its points below are assigned.
        go.SetActive(false);
        Level level = go.AddComponent<Level>();
        level.playerPoint = Obj("playerPoint", go.transform, Vector3.zero).transform;
        // Six enemy points in two rows symmetric about x = 0: three at z 12 to 14 and three at z
        // 18 to 20.
        level.spawnEnemyPoint = Points("enemyPoint", go.transform, new Vector3(-6, 0, 12), new Vector3(0, 0, 14), new Vector3(6, 0, 12),
            new Vector3(-8, 0, 18), new Vector3(0, 0, 20), new Vector3(8, 0, 18));
        // Team 1 points form a row at z = -2 around the player, and the fifth is at the origin,
        // the same spot as playerPoint.
        level.team1SpawnPoint = Points("team1Point", go.transform, new Vector3(-4, 0, -2), new Vector3(-2, 0, -2), new Vector3(2, 0, -2),
            new Vector3(4, 0, -2), new Vector3(0, 0, 0));
        // Team 2 points alternate between z = 20 and 22 across x = -4 to 4.
        level.team2SpawnPoint = Points("team2Point", go.transform, new Vector3(-4, 0, 20), new Vector3(-2, 0, 22), new Vector3(0, 0, 20),
            new Vector3(2, 0, 22), new Vector3(4, 0, 20));
        level.bombPoint = Points("bombPoint", go.transform, new Vector3(0, 0, 5), new Vector3(5, 0, 0));
        level.HostageList = Points("hostagePoint", go.transform, new Vector3(0, 0, 8), new Vector3(-2, 0, 10), new Vector3(2, 0, 10));
        return level;
    }

    /// <summary>
    /// Each point is named name plus index, so enemyPoint0 to enemyPoint5; no positions gives an
    /// empty list.
    /// </summary>
    static List<Transform> Points(string name, Transform parent, params Vector3[] positions)
    {
        List<Transform> points = new List<Transform>();
        for (int i = 0; i < positions.Length; i++)
        {
            points.Add(Obj(name + i, parent, positions[i]).transform);
        }
        return points;
    }

    static void Puzzle()
    {
        Transform canvas = Node("Canvas", null).transform;
        PtManager puzzle = UI<PtManager>("PtManager", canvas);
        puzzle.points = new Transform[9];
        for (int i = 0; i < 9; i++)
        {
            puzzle.points[i] = Node("point" + i, puzzle.transform).transform;
            // A 3x3 grid 110 apart: i % 3 - 1 gives columns -1, 0, 1 and 1 - i / 3 (integer
            // division) gives rows 1, 0, -1, so point0 is top left at (-110, 110), point4 the
            // centre and point8 bottom right at (110, -110).
            puzzle.points[i].localPosition = new Vector3((i % 3 - 1) * 110, (1 - i / 3) * 110, 0);
        }
        // The two score texts sit on the canvas, beside PtManager rather than under it.
        puzzle.txtBest = Txt("txtBest", canvas);
        puzzle.txtCurrent = Txt("txtCurrent", canvas);
    }
}
