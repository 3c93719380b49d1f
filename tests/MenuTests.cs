/*
 * xUnit tests that drive the Menu scene through the stub engine: each test boots with Play.Start,
 * presses buttons by invoking their onClick events or feeds pointer events straight into handlers,
 * moves time on with EngineHost.Run, Frame or RunUntil, and then checks PlayerPrefs, manager
 * state, UI texts and the log. Play.Relaunch boots again while the saved PlayerPrefs stay in
 * place, which the tests use to check both what was saved and how a new boot reads it back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Shortcuts to the singletons, read anew on each use, so after a relaunch they give whatever
    /// instances the new boot made.
    /// </summary>
    static MenuPanel Menu => MenuPanel.Instance;
    static AudioSourceManager Audio => AudioSourceManager.Instance;
    static WeaponManager Weapons => WeaponManager.Instance;

    /// <summary>
    /// Writes the same int under every key given; the map tests build each key by appending a map
    /// index to a prefix, as in Map.CONST_LOCKED + 1.
    /// </summary>
    static void Prefs(int value, params string[] keys)
    {
        foreach (string key in keys) PlayerPrefs.SetInt(key, value);
    }

    [Fact] // A second Menu keeps one GameRoot and its managers; a new run starts the sources with the saved mute flags.
    public void Job01_BootCreatesManagersOnceAndAppliesSavedMute()
    {
        Play.Start("Menu");
        GameRoot root = GameRoot.Instance;
        // Keeps the manager instances so that the second load of Menu can be checked against the
        // very same objects.
        object[] managers = { PlayerManager.Instance, SetManager.Instance, MapManager.Instance, Weapons, GameDataGet.Instance, Audio };
        Assert.Equal(5, MapManager.Instance.mapList.Count);
        // Later tests rely on this order: index 0 is M4A1 and index 2 is AWP.
        Assert.Equal(new[] { "M4A1", "AK47", "AWP" }, Weapons.weaponList.ConvertAll(w => w.WeaponName));
        Assert.False(Audio.BgmAudioSource.mute || Audio.GameSoundSource.mute);

        // Loading Menu again in the same run must reuse the existing GameRoot instead of adding
        // another, so FindAll finds exactly one.
        SceneManager.LoadScene("Menu");
        EngineHost.Run(0.5f);
        Assert.Single(EngineHost.FindAll<GameRoot>());
        Assert.Same(root, GameRoot.Instance);
        Assert.Equal(managers, new object[] { PlayerManager.Instance, SetManager.Instance, MapManager.Instance, Weapons, GameDataGet.Instance, Audio });

        // A flag of 1 means muted: with both flags saved, the relaunch must start all three
        // sources muted, and Job04 shows the sound flag governs GameSoundSource.
        Prefs(1, Set.CONST_MUSIC, Set.CONST_SOUND);
        Play.Relaunch("Menu");
        Assert.True(Audio.BgmAudioSource.mute && Audio.ButtonAudioSoure.mute && Audio.GameSoundSource.mute);
        Play.NoErrors();
    }

    [Fact] // Health advice holds 2 s, opens Loading and calls begain; the splash fades into the Menu.
    public void Job02_OpeningScreensReachMenu()
    {
        Play.Start("HealthGameAdvice");
        // The advice screen must still be up at 1.9 s and gone at 2.1 s, bracketing its 2 s hold.
        EngineHost.Run(1.9f);
        Assert.Equal("HealthGameAdvice", Play.Scene);
        EngineHost.Run(0.2f);
        Assert.Equal("Loading", Play.Scene);
        // The stub AndroidJavaObject only logs the method name, so this log line is the only trace
        // that begain was called.
        Assert.Contains("Android call: begain", EngineHost.Log);
        // The first CanvasGroup found is taken as the splash; within the limit of 10 its alpha
        // must drop below 0.9 and then Menu must load.
        CanvasGroup splash = EngineHost.FindAll<CanvasGroup>()[0];
        Assert.True(EngineHost.RunUntil(() => splash.alpha < 0.9f, 10));
        Assert.True(EngineHost.RunUntil(() => Play.Scene == "Menu", 10));
        Play.NoErrors();
    }

    [Fact] // First boot opens the check-in; the sign button pays 500 coins with a toast; closing updates the top bar.
    public void Job03_DailyCheckInPaysFirstReward()
    {
        Play.Start("Menu");
        Sign sign = Menu.sign;
        // On this first boot Menu opens the check-in panel at once, with its sign button shown.
        Assert.True(sign.gameObject.activeSelf && sign.btnSign.gameObject.activeSelf);
        sign.btnSign.onClick.Invoke();
        // One claim adds 500 coins, sets SIGNNUM to 1 and shows a 500-coin toast; JniInit reaches
        // the log through the stub's Android call logging.
        Assert.Equal(500, PlayerManager.Instance.Coins);
        Assert.Contains(EngineHost.ActiveTexts(), t => t.text == "金币+ 500");
        Assert.Equal(1, PlayerPrefs.GetInt("SIGNNUM"));
        Assert.Contains("Android call: JniInit", EngineHost.Log);
        // The top bar is not refreshed by the claim itself and still reads 0; after btnClose it
        // reads 500.
        Assert.Equal("0", Menu.txtCoins.text);

        Menu.btnSign.onClick.Invoke();
        sign.btnClose.onClick.Invoke();
        Assert.Equal("500", Menu.txtCoins.text);
        Assert.False(sign.gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact] // Settings: sound and music toggles saved and applied to the sources; the slider is saved on close.
    public void Job04_SettingsToggleMuteAndSaveSensitivity()
    {
        Play.Start("Menu");
        SetPanel set = SetPanel.Instance;
        Menu.btnSet.onClick.Invoke();
        Assert.True(set.UIGameObject.activeSelf);

        // One press of each button sets both flags to 1, mutes all three sources, hides both
        // on-images and leaves the music and game sources not playing.
        set.btnSound.onClick.Invoke();
        set.btnMusic.onClick.Invoke();
        Assert.Equal(1, PlayerPrefs.GetInt(Set.CONST_SOUND));
        Assert.Equal(1, PlayerPrefs.GetInt(Set.CONST_MUSIC));
        Assert.True(Audio.ButtonAudioSoure.mute && Audio.GameSoundSource.mute && Audio.BgmAudioSource.mute);
        Assert.False(set.imgSound.gameObject.activeSelf || set.imgMusic.gameObject.activeSelf);
        Assert.False(Audio.BgmAudioSource.isPlaying || Audio.GameSoundSource.isPlaying);

        // A second sound press sets its flag back to 0 and unmutes GameSoundSource, which then
        // plays the button click, the source PlayButtonSound uses as Job20 shows.
        set.btnSound.onClick.Invoke();
        Assert.Equal(0, PlayerPrefs.GetInt(Set.CONST_SOUND));
        Assert.False(Audio.GameSoundSource.mute);
        Assert.True(Audio.GameSoundSource.isPlaying && Audio.GameSoundSource.clip.name == "ButtonClick");

        // The slider value is checked after close: a value of 3 must be stored as 0.6, compared to
        // four decimal places.
        set.SensitivitySlider.value = 3;
        set.btnSetClose.onClick.Invoke();
        Assert.False(set.UIGameObject.activeSelf);
        Assert.Equal(0.6, PlayerPrefs.GetFloat(Set.CONST_SENSITIVITY), 4);
        Play.NoErrors();
    }

    [Fact] // Tiles show the saved lock and stars; an unlocked tile opens LoadImg for its map; NextMap stops at the last.
    public void Job05_LevelTilesSelectMapAndProgress()
    {
        Play.Start("Menu");
        // Map 1 is saved unlocked (0) with its kill and headshot goals finished (1); the relaunch
        // then reads these keys back.
        Prefs(0, Map.CONST_LOCKED + 1);
        Prefs(1, Map.CONST_KILLED_FINISH + 1, Map.CONST_HEADSHOOT_FINISH + 1);
        Play.Relaunch("Menu");
        MapInfoItem[] tiles = Menu.mapItems;
        Assert.False(tiles[1].locked.activeSelf);
        Assert.Equal("2", tiles[1].level.text);
        // Two finished goals light two stars from the left, giving white, white, gray; map 2, with
        // nothing saved, stays locked.
        Assert.Equal(new[] { Color.white, Color.white, Color.gray }, System.Array.ConvertAll(tiles[1].stars, s => s.color));
        Assert.True(tiles[2].locked.activeSelf);

        MapManager maps = MapManager.Instance;
        // Boot leaves map 1 current; NextMap moves on even into locked map 2, but from the last
        // map, index 4, it returns false and keeps the current map.
        Assert.Same(maps.mapList[1], maps.currentMap);
        Assert.True(maps.NextMap());
        Assert.Same(maps.mapList[2], maps.currentMap);
        maps.currentMap = maps.mapList[4];
        Assert.True(maps.isLastLevel());
        Assert.False(maps.NextMap());
        Assert.Same(maps.mapList[4], maps.currentMap);

        // A locked tile does nothing, so a frame later the scene is still Menu. Map 4 is still
        // current here, so finding map 1 after the next click proves the tile set it before
        // LoadImg loaded.
        tiles[2].clikc.onClick.Invoke();
        EngineHost.Frame();
        Assert.Equal("Menu", Play.Scene);
        tiles[1].clikc.onClick.Invoke();
        EngineHost.Frame();
        Assert.Same(maps.mapList[1], maps.currentMap);
        Assert.Equal("LoadImg", Play.Scene);
        Play.NoErrors();
    }

    [Fact] // Maps: the first map is unlocked even if saved locked; one star per finished goal; locked tiles show none.
    public void Rules_Maps_FirstUnlockedStarsFollowGoals()
    {
        Play.Start("Menu");
        // Map 0 is saved locked with all three goals done, map 2 has only its time goal and map 3
        // only its kill goal; map 2 is saved unlocked while map 3 has no lock key saved.
        Prefs(1, Map.CONST_LOCKED + 0, Map.CONST_KILLED_FINISH + 0, Map.CONST_TIME_FINISH + 0, Map.CONST_HEADSHOOT_FINISH + 0,
            Map.CONST_TIME_FINISH + 2, Map.CONST_KILLED_FINISH + 3);
        Prefs(0, Map.CONST_LOCKED + 2);
        Play.Relaunch("Menu");
        MapInfoItem[] tiles = Menu.mapItems;
        // The saved lock on map 0 is overridden at boot, in the tile and in the map data alike.
        Assert.False(tiles[0].locked.activeSelf);
        Assert.False(MapManager.Instance.mapList[0].Locked);
        Assert.All(tiles[0].stars, s => Assert.Equal(Color.white, s.color));
        // Stars count finished goals: map 2 with one goal shows white, gray, gray, while locked
        // map 3 shows all gray despite its finished kill goal.
        Assert.Equal(new[] { Color.white, Color.gray, Color.gray }, System.Array.ConvertAll(tiles[2].stars, s => s.color));
        Assert.True(tiles[3].locked.activeSelf);
        Assert.All(tiles[3].stars, s => Assert.Equal(Color.gray, s.color));
    }

    [Fact] // First weapon unlocked and equipped; an upgrade paid with coins saves the level; the next row gives price and values.
    public void Job06_WeaponUpgradeSavesLevelAndReadsSheet()
    {
        Play.Start("Menu");
        Weapon m4 = Weapons.weaponList[0];
        // On boot the first weapon is unlocked, equipped and current, with 1 saved under the equip
        // prefix plus index 0; AK47 stays locked at a price of 2000.
        Assert.True(!m4.Locked && m4.Equ && Weapons.CurrentWeapon == m4);
        Assert.True(Weapons.weaponList[1].Locked);
        Assert.Equal(2000, Weapons.weaponList[1].Price);
        Assert.Equal(1, PlayerPrefs.GetInt(Weapon.CONST_WEAPON_EQU + 0));

        // With 1000 coins the first damage upgrade costs 300 and GetCoins leaves 700. Raising
        // DamageLevel saves 1 under str_damageLevel0 and moves the sheet one row on: damage 25
        // now, 30 next, next price 600.
        PlayerManager.Instance.AddCoins(1000);
        Assert.Equal(300, m4.NextDamagePrice);
        Assert.True(PlayerManager.Instance.GetCoins(m4.NextDamagePrice));
        m4.DamageLevel++;
        Assert.Equal(1, PlayerPrefs.GetInt("str_damageLevel0"));
        Assert.Equal(new[] { 25, 30, 600 }, new[] { m4.CurrentDamage, m4.NextDamage, m4.NextDamagePrice });

        // After the relaunch the saved level and the 700 coins are read back into the weapon and
        // the top bar.
        Play.Relaunch("Menu");
        Assert.Equal(1, Weapons.weaponList[0].DamageLevel);
        Assert.Equal("700", Menu.txtCoins.text);
        Play.NoErrors();
    }

    [Fact] // Weapons: an upgrade past the max is dropped, a maxed stat's next price is the last row's, overspending fails.
    public void Rules_Weapons_MaxLevelPriceClampAndCoins()
    {
        Play.Start("Menu");
        Weapon awp = Weapons.weaponList[2];
        // From level 0 a jump past Level is refused: the level stays 0 and no key is written.
        awp.DamageLevel = awp.Level + 1;
        Assert.Equal(0, awp.DamageLevel);
        Assert.False(PlayerPrefs.HasKey("str_damageLevel2"));
        // Once UpToMax makes AllMax true, a value past Level is clamped to Level, every next price
        // repeats the last row's 2000 and damage reads 130.
        awp.UpToMax();
        Assert.True(awp.AllMax);
        awp.DamageLevel = awp.Level + 1;
        Assert.Equal(awp.Level, awp.DamageLevel);
        Assert.Equal(new[] { 2000, 2000, 2000, 2000 }, new[] { awp.NextDamagePrice, awp.NextFireRatePrcie, awp.NextAccuracyPrice, awp.NextMagazineSizePrice });
        Assert.Equal(130, awp.CurrentDamage);

        // Asking for 101 coins out of 100 fails and leaves both the count and its saved
        // PlayerPrefs value at 100.
        PlayerManager.Instance.AddCoins(100);
        Assert.False(PlayerManager.Instance.GetCoins(101));
        Assert.Equal(100, PlayerManager.Instance.Coins);
        Assert.Equal(100, PlayerPrefs.GetInt(Player.CONST_COINS));
    }

    [Fact] // Carousel: the drag end picks the item nearest the marker, equips its weapon and eases the scroll to it.
    public void Job07_CarouselDragSelectsNearestWeapon()
    {
        Play.Start("Menu");
        SelectedWeapon carousel = EngineHost.FindAll<SelectedWeapon>()[0];
        // Setting the item row to x = -380 must leave the third item, AWP, nearest the marker,
        // which OnEndDrag is then expected to pick.
        carousel.imgs[0].transform.parent.localPosition = new Vector3(-380, 0, 0);
        carousel.OnBeginDrag(new PointerEventData());
        // While the drag lasts, half a second passes with the scroll position held at 0.
        EngineHost.Run(0.5f);
        Assert.Equal(0, carousel.rect.horizontalNormalizedPosition);
        carousel.OnEndDrag(new PointerEventData());
        Assert.Same(Weapons.weaponList[2], Weapons.CurrentWeapon);
        // After release the scroll eases toward the last of the three items, at normalized
        // position 1, and must be within 0.95 to 1 one second later.
        EngineHost.Run(1);
        Assert.InRange(carousel.rect.horizontalNormalizedPosition, 0.95f, 1f);
        Play.NoErrors();
    }

    [Fact] // World map: a drag moves it, it glides on after release, a touch stops it, and it stays within bounds.
    public void Job08_WorldMapDragGlidesAndClamps()
    {
        Play.Start("Menu");
        TouchMap map = EngineHost.FindAll<TouchMap>()[0];
        // A 10-unit drag to the right and a release must move the map right after one frame and
        // keep it gliding: a second later it has gone more than five times that first step.
        map.OnPointerDown(new PointerEventData { position = new Vector2(100, 100) });
        map.OnDrag(new PointerEventData { position = new Vector2(110, 100) });
        map.OnPointerUp(new PointerEventData { position = new Vector2(110, 100) });
        EngineHost.Frame();
        float first = map.transform.localPosition.x;
        Assert.True(first > 0);
        EngineHost.Run(1);
        float glided = map.transform.localPosition.x;
        Assert.True(glided > 5 * first);
        // A new touch stops the glide, so x stays exactly the same over the next half second.
        map.OnPointerDown(new PointerEventData { position = new Vector2(0, 0) });
        EngineHost.Run(0.5f);
        Assert.Equal(glided, map.transform.localPosition.x);

        // A drag far past the edge is clamped, leaving the map at (500, -300, 0).
        map.OnDrag(new PointerEventData { position = new Vector2(3000, -3000) });
        EngineHost.Run(0.5f);
        Assert.Equal(new Vector3(500, -300, 0), map.transform.localPosition);
        Play.NoErrors();
    }

    [Fact] // Music, button and game sounds play their named clips on their sources; a muted source stays silent.
    public void Job20_AudioPlaysNamedClipsUnlessMuted()
    {
        Play.Start("Menu");
        // Each call sets its source's clip and starts it, and the music loops; the button sound
        // lands on GameSoundSource and the game sound on ButtonAudioSoure.
        Audio.PlayBackGroundMusic("BGM");
        Audio.PlayButtonSound("ButtonClick");
        Audio.PlayGameSound("HeadShoot");
        Assert.True(Audio.BgmAudioSource.isPlaying && Audio.BgmAudioSource.loop);
        Assert.Equal("BGM", Audio.BgmAudioSource.clip.name);
        Assert.True(Audio.GameSoundSource.isPlaying && Audio.GameSoundSource.clip.name == "ButtonClick");
        Assert.True(Audio.ButtonAudioSoure.isPlaying && Audio.ButtonAudioSoure.clip.name == "HeadShoot");

        foreach (AudioSource source in new[] { Audio.BgmAudioSource, Audio.GameSoundSource, Audio.ButtonAudioSoure })
        {
            source.mute = true;
        }
        // With every source muted, none of these calls changes a clip, so each source keeps the
        // clip from the first round.
        Audio.PlayBackGroundMusic("GameStart");
        Audio.PlayButtonSound("Gift");
        Audio.PlayGameSound("pain_small");
        Assert.Equal("BGM", Audio.BgmAudioSource.clip.name);
        Assert.Equal("ButtonClick", Audio.GameSoundSource.clip.name);
        Assert.Equal("HeadShoot", Audio.ButtonAudioSoure.clip.name);
        Play.NoErrors();
    }

    [Fact] // Popup shows and runs its callback, cancel hides it; a toast shows its text and removes itself after its time.
    public void Job21_MessagePopupAndToast()
    {
        Play.Start("Menu");
        MessageWindow window = MessageWindow.Instance;
        Assert.False(window.gameObject.activeSelf);
        bool ran = false;
        // The callback records whether tanchang was active in the hierarchy when it ran, so ran
        // proves both that it was called and that the popup was already showing.
        window.ShowMessageTangKuang(() => ran = ran || window.tanchang.activeInHierarchy);
        Assert.True(ran && window.gameObject.activeSelf);
        // Cancel hides the whole window as well as the popup object.
        window.btnCanel.onClick.Invoke();
        Assert.False(window.gameObject.activeSelf || window.tanchang.activeSelf);

        // The toast appears as one MessageAni after a frame and, within 1.2 s, removes itself and
        // its text.
        window.ShowMessageTusi("hello");
        EngineHost.Frame();
        Assert.Single(EngineHost.FindAll<MessageAni>());
        Assert.Contains(EngineHost.ActiveTexts(), t => t.text == "hello");
        EngineHost.Run(1.2f);
        Assert.Empty(EngineHost.FindAll<MessageAni>());
        Assert.DoesNotContain(EngineHost.ActiveTexts(), t => t.text == "hello");
        Play.NoErrors();
    }

    [Fact] // Check-in: a same-day claim is refused on the next launch; the seventh claim hides the menu's check-in button.
    public void Rules_CheckIn_SameDayRefusedSeventhHidesButton()
    {
        Play.Start("Menu");
        // After this claim, a relaunch on the same day gives canSign false and does not open the
        // panel by itself.
        Menu.sign.btnSign.onClick.Invoke();
        Play.Relaunch("Menu");
        Sign sign = Menu.sign;
        Assert.False(sign.canSign);
        Assert.False(sign.gameObject.activeSelf);
        // Opened from the menu and given 1.5 s, the panel shows without its sign button, and the
        // coins stay at the 500 already claimed.
        Menu.btnSign.onClick.Invoke();
        EngineHost.Run(1.5f);
        Assert.True(sign.gameObject.activeSelf);
        Assert.False(sign.btnSign.gameObject.activeSelf);
        Assert.Equal(500, PlayerManager.Instance.Coins);

        // SIGNNUM 6 with Year_STR set to a past year stands for six claims made on an earlier day,
        // so the next launch allows a claim; this seventh one sets SIGNNUM to 7 and leaves 15000
        // coins.
        Play.Start("Menu");
        PlayerPrefs.SetInt("SIGNNUM", 6);
        PlayerPrefs.SetInt("Year_STR", 2020);
        Play.Relaunch("Menu");
        Assert.True(Menu.btnSign.gameObject.activeSelf);
        Menu.sign.btnSign.onClick.Invoke();
        Assert.Equal(7, PlayerPrefs.GetInt("SIGNNUM"));
        Assert.Equal(15000, PlayerManager.Instance.Coins);
        // With all seven claims used, the next launch hides the menu's check-in button.
        Play.Relaunch("Menu");
        Assert.False(Menu.btnSign.gameObject.activeSelf);
        Play.NoErrors();
    }
}
