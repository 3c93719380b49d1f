/*
 * Plays whole rounds through the menu, loading screen and Play scenes, then checks the HUD, the
 * over panel, PlayerPrefs flags, coin payouts and the effect pools. Most tests enter a match with
 * Play.Match, which starts from empty PlayerPrefs, so saved flags and coins come only from the
 * round under test. Round and Health read GameMgr's current controllers, so they refer to
 * whichever match is loaded at that moment. Time passes only through EngineHost.Run, Frame and
 * RunUntil, and RunUntil fails the test when its simulated time limit passes.
 */
using ParagonAI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    static GamePanel Hud => PanelBase<GamePanel>.Instance;
    static OverPanel Over => PanelBase<OverPanel>.Instance;
    static GameControll Round => GameMgr.Instance.gameControll;
    static HealthController Health => GameMgr.Instance.healthController;

    [Fact] // The loading screen shows the map's sprite, fills its bar over ~100 frames, then opens Play<SceneID>.
    public void Job09_LoadingScreenFillsBarAndOpensPlayScene()
    {
        Play.Start("Menu");
        MapManager.Instance.currentMap = MapManager.Instance.mapList[2];
        SceneManager.LoadScene("LoadImg");
        // Two frames let the LoadImg scene start and pick the chosen map's sprite.
        EngineHost.Frame();
        EngineHost.Frame();
        LoadImg load = EngineHost.FindAll<LoadImg>()[0];
        Assert.Same(load.mapSprite[2], load.GetComponent<Image>().sprite);
        // 50 frames at 60 fps is about half of the bar.
        EngineHost.Run(50 / 60f);
        Assert.InRange(load.imgload.fillAmount, 0.4f, 0.6f);
        Assert.True(EngineHost.RunUntil(() => load.imgload.fillAmount >= 1, 1));
        // The scene does not switch in the same frame the bar reaches full; it changes within the
        // next 0.2 s.
        Assert.Equal("LoadImg", Play.Scene);
        Assert.True(EngineHost.RunUntil(() => Play.Scene != "LoadImg", 0.2f));
        Assert.Equal("Play2", Play.Scene);
        Play.NoErrors();
    }

    [Fact] // Countdown ticks, the last kill wins: flags saved, next map unlocked, over panel figures, collect pays and returns to Menu.
    public void Job15_WinSavesGoalsUnlocksNextAndCollectsCoins()
    {
        Play.Match(0);
        EngineHost.Run(1.05f);
        // The clock counts down from 02:00, so one second in it reads 01:59.
        Assert.Equal("01:59", Hud.txtTime.text);
        Play.KillWaves();
        Assert.True(Over.UIGameObject.activeSelf);
        Assert.Equal("胜利", Over.txtResult.text);
        Assert.Equal("6/6", Over.txtKilled.text);
        Assert.Equal(1, PlayerPrefs.GetInt(Map.CONST_KILLED_FINISH + 0));
        Assert.Equal(1, PlayerPrefs.GetInt(Map.CONST_TIME_FINISH + 0));
        // The default of 1 would come back if the key were missing, so reading 0 shows the next
        // map's lock key was written as unlocked.
        Assert.Equal(0, PlayerPrefs.GetInt(Map.CONST_LOCKED + 1, 1));
        Assert.False(MapManager.Instance.mapList[1].Locked);
        int coins = int.Parse(Over.txtCoins.text);
        // 6 kills at 4 coins each is 24, plus a base reward of 100 to 199.
        Assert.InRange(coins, 6 * 4 + 100, 6 * 4 + 199);
        Over.btnCollect.onClick.Invoke();
        EngineHost.Frame();
        // Two frames let the Menu scene load after collecting.
        EngineHost.Frame();
        Assert.Equal("Menu", Play.Scene);
        // Coins started at zero from the cleared PlayerPrefs, so the balance equals exactly this
        // payout.
        Assert.Equal(coins, PlayerManager.Instance.Coins);
        Play.NoErrors();
    }

    [Fact] // Enemy fire hurts the player through the HUD; a medikit heals; death shows a loss; revive restores HP and the clock.
    public void Job16_EnemyFireMedikitDeathAndRevive()
    {
        Play.Match(0);
        Assert.Equal("100/100", Hud.txtCurrntHp.text);
        // A 1-damage hit on an enemy draws its fire back at the player.
        Play.Hit(Play.Team(2)[0], 1);
        Assert.True(EngineHost.RunUntil(() => Hud.imgHp.fillAmount < 1, 10));
        Assert.NotEqual("100/100", Hud.txtCurrntHp.text);
        Hud.btnMedikit.onClick.Invoke();
        Assert.Equal(1f, Hud.imgHp.fillAmount);
        Assert.Equal(100f, Health.CurrentHP);
        // One medikit remains after using one.
        Assert.Equal("1", Hud.txtMedikit.text);
        // The enemies keep firing until the player dies, which ends the round as a loss.
        Assert.True(EngineHost.RunUntil(() => Round.gameover, 120));
        Assert.Equal(0f, Health.CurrentHP);
        Assert.True(Over.UIGameObject.activeSelf);
        Assert.Equal("失败", Over.txtResult.text);
        // The loss falls within the time target, yet the time flag is not saved because only a win
        // saves flags.
        Assert.InRange(Round.allSecond, 1, Round.passTimeTarget);
        Assert.False(PlayerPrefs.HasKey(Map.CONST_TIME_FINISH + 0));
        string clock = Hud.txtTime.text;
        // Revival hides the over panel, restores the HUD and full HP, and restarts the clock from
        // where it stopped.
        Round.ResPlayerByVideo();
        Assert.False(Over.UIGameObject.activeSelf);
        Assert.True(Hud.UIGameObject.activeSelf);
        Assert.Equal(100f, Health.CurrentHP);
        Assert.Equal(1f, Hud.imgHp.fillAmount);
        EngineHost.Run(1.05f);
        Assert.NotEqual(clock, Hud.txtTime.text);

        // A shot from straight ahead of a player turned to face +x points the hit indicator up.
        Play.Player.rotation = Quaternion.Euler(0, 90, 0);
        // A bullet travelling along +x at a player who faces +x is a shot from straight ahead.
        Health.BulletDamage(1, Vector3.right);
        Assert.True(Vector3.Distance(Vector3.up, Hud.HitDir.transform.up) < 0.01f);
        Play.NoErrors();
    }

    [Fact] // Pause shows the pause panel, stops time and hides the HUD and controls; resume brings them back.
    public void Job17_PauseAndResume()
    {
        Play.Match(0);
        Hud.btnPause.onClick.Invoke();
        Assert.True(PausePanel.Instance.UIGameObject.activeSelf);
        // Pausing sets the time scale to 0, so the clock text stays frozen over the next 2 s.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Hud.UIGameObject.activeSelf);
        Assert.False(PlayControll.Instance.gameObject.activeSelf);
        string clock = Hud.txtTime.text;
        EngineHost.Run(2);
        Assert.Equal(clock, Hud.txtTime.text);
        PausePanel.Instance.btnResume.onClick.Invoke();
        Assert.False(PausePanel.Instance.UIGameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Hud.UIGameObject.activeSelf);
        Assert.True(PlayControll.Instance.gameObject.activeSelf);
        EngineHost.Run(1.05f);
        Assert.NotEqual(clock, Hud.txtTime.text);
        Play.NoErrors();
    }

    [Fact] // Headshot badge shows ~1 s; damage text "-25" shows then hides; clearing a wave short of the target shows the banner, then the next wave spawns.
    public void Job18_HeadshotDamageTextAndWaveBanner()
    {
        Play.Match(0);
        Hud.HeadShoot();
        Assert.True(Hud.imgHeadShoot.gameObject.activeSelf);
        // The badge is still shown at 0.8 s and gone by 1.1 s.
        EngineHost.Run(0.8f);
        Assert.True(Hud.imgHeadShoot.gameObject.activeSelf);
        EngineHost.Run(0.3f);
        Assert.False(Hud.imgHeadShoot.gameObject.activeSelf);
        Hud.ShowDamage(25);
        // The damage texts are a fixed array; the one just used is the only active entry.
        Text shown = System.Array.Find(Hud.txtDamages, t => t.gameObject.activeSelf);
        Assert.Equal("-25", shown.text);
        EngineHost.Run(0.5f);
        Assert.False(shown.gameObject.activeSelf);
        // The banner's position is recorded before it shows, so it can be checked to return there
        // afterwards.
        Vector3 banner = Hud.imgWave.rectTransform.position;
        Play.KillAll(2);
        // The first wave of 4 falls short of the 6 target, so a banner for wave 1 shows instead of
        // the round ending.
        Assert.False(Round.gameover);
        Assert.True(Hud.imgWave.gameObject.activeSelf);
        Assert.Equal("波数 1", Hud.txtWave.text);
        Assert.Empty(Play.Team(2));
        EngineHost.Run(2.1f);
        Assert.False(Hud.imgWave.gameObject.activeSelf);
        Assert.Equal(banner, Hud.imgWave.rectTransform.position);
        // After the banner, the second wave of 2 spawns.
        Assert.Equal(2, Play.Team(2).Count);
        Play.NoErrors();
    }

    [Fact] // Defusing the bomb and the team respawn both read percents from 0 to 100.
    public void Job18_BombAndTeamProgressReadPercents()
    {
        Play.Match(1);
        Play.Player.position = EngineHost.FindAll<BombObject>()[0].transform.position;
        EngineHost.Run(1.5f);
        GameObject bar = Hud.txtBombProgress.transform.parent.gameObject;
        Assert.True(bar.activeSelf);
        // 1.5 s of a three-second defuse reads about 50%.
        Assert.InRange(Percent(Hud.txtBombProgress), 45, 55);
        int shown = 0;
        // Samples the percent each frame while the bar is visible, stopping after 120 frames so a
        // bar that never hides cannot loop forever.
        for (int i = 0; i < 120 && bar.activeSelf; i++, EngineHost.Frame())
        {
            shown = Percent(Hud.txtBombProgress);
        }
        Assert.False(bar.activeSelf);
        // The last reading before the bar hid is close to 100.
        Assert.InRange(shown, 95, 100);
        Play.NoErrors();

        Play.Match(2);
        // 100 damage kills the player; one second into the respawn reads about half of the bar.
        Health.BulletDamage(100, Vector3.forward);
        EngineHost.Run(1);
        Assert.True(Hud.txtTeamProgress.transform.parent.gameObject.activeSelf);
        Assert.InRange(Percent(Hud.txtTeamProgress), 45, 55);
        EngineHost.Run(1.1f);
        Assert.False(Hud.txtTeamProgress.transform.parent.gameObject.activeSelf);
        Assert.Equal(1f, Hud.imgHp.fillAmount);
        Play.NoErrors();
    }

    static int Percent(Text t)
    {
        // Checks the percent sign before stripping it, so a malformed label fails here rather than
        // in int.Parse.
        Assert.EndsWith("%", t.text);
        return int.Parse(t.text.TrimEnd('%'));
    }

    [Fact] // Enemy shots place pooled tracers within the cap; shells cycle; the grenade pool reuses free instances; marks land at the point.
    public void Job19_EffectPools()
    {
        Play.Match(0);
        BulletPool bullets = BulletPool.Instance;
        Play.Hit(Play.Team(2)[0], 1);
        // Waits for the enemy's return fire to activate a pooled tracer.
        Assert.True(EngineHost.RunUntil(() => bullets.bulletList.Exists(b => b.activeSelf), 10));
        for (int i = 0; i < 15; i++)
        {
            // 15 extra tracers ask for more than the pool may hold.
            bullets.GetBullet(Vector3.zero, Vector3.forward, Vector3.one, 1);
        }
        EngineHost.Frame();
        // The list stays at its cap, with no destroyed entries left behind.
        Assert.Equal(bullets.maxBulletNum, bullets.bulletList.Count);
        Assert.All(bullets.bulletList, b => Assert.True(b != null));

        Rigidbody first = ShellPool.Instance.GetShell(1, Vector3.up, Quaternion.identity);
        Assert.True(first.gameObject.activeSelf);
        Assert.Equal(Vector3.up, first.transform.position);
        // A second call returns a different shell, and the fourth returns the first again, so this
        // shell type cycles through three instances.
        Assert.NotSame(first, ShellPool.Instance.GetShell(1, Vector3.zero, Quaternion.identity));
        ShellPool.Instance.GetShell(1, Vector3.zero, Quaternion.identity);
        Assert.Same(first, ShellPool.Instance.GetShell(1, Vector3.zero, Quaternion.identity));

        GameObject grenade = PoolManager.Instance.GetObject("GrenadeEnemy");
        Assert.False(grenade.activeSelf);
        Assert.NotNull(grenade.GetComponent<GrenadeScript>());
        // While the pooled grenade stays inactive, the pool keeps returning that same instance;
        // once it is active, the pool hands out another.
        Assert.Same(grenade, PoolManager.Instance.GetObject("GrenadeEnemy"));
        grenade.SetActive(true);
        Assert.NotSame(grenade, PoolManager.Instance.GetObject("GrenadeEnemy"));

        Vector3 point = new Vector3(1, 2, 3);
        BulletMarkManager.Instance.GetBulletMark(SurfaceType.Concrete, point, Quaternion.identity, null, true);
        // The mark is found by its name prefix and exact position, so it lands at the given point.
        GameObject mark = EngineHost.FindAll<GameObject>().Find(g => g.name.StartsWith("BulletMark") && g.transform.position == point);
        Assert.NotNull(mark);
        Assert.True(mark.activeSelf);
        Play.NoErrors();
    }

    [Fact] // Running out the clock is a loss that pays 4 a kill and 13 a headshot, no base reward, and unlocks nothing.
    public void Rounds_TimeOutIsALossPayingKillsAndHeadshotsOnly()
    {
        Play.Match(0);
        // Zeroing minute and second leaves one second on the clock, so the timeout comes within
        // 1.1 s.
        Round.minute = Round.second = 0;
        Round.allSecond = 120; // the clock lowered to its last second of 02:00
        Round.headShootNum = 2;
        Play.Hit(Play.Team(2)[0], 10000);
        // The one kill happens before the timeout and still counts toward the payout.
        Assert.True(EngineHost.RunUntil(() => Round.gameover, 1.1f));
        Assert.Equal("失败", Over.txtResult.text);
        Assert.Equal("1/6", Over.txtKilled.text);
        // allSecond ticks from 120 to 121, shown against the 01:30 target.
        Assert.Equal("02:01/01:30", Over.txtTime.text);
        // 1 kill × 4 + 2 headshots × 13 = 30, with no base reward on a loss.
        Assert.Equal((1 * 4 + 2 * 13).ToString(), Over.txtCoins.text);
        Assert.True(MapManager.Instance.mapList[1].Locked);
        // No lock key is written, so map 1 stays locked in the saved data as well.
        Assert.False(PlayerPrefs.HasKey(Map.CONST_LOCKED + 1));
        Assert.False(PlayerPrefs.HasKey(Map.CONST_KILLED_FINISH + 0));
        Assert.False(PlayerPrefs.HasKey(Map.CONST_TIME_FINISH + 0));
        Play.NoErrors();
    }

    [Fact] // A win adds the base reward; each goal flag follows its own goal.
    public void Rounds_WinRewardAndGoalFlags()
    {
        Play.Match(0);
        Round.headShootNum = 1;
        Round.allSecond = 89; // the second wave's two seconds take it one past passTimeTarget
        Play.KillWaves();
        Assert.Equal("胜利", Over.txtResult.text);
        Assert.Equal("1/1", Over.txtHeadShoot.text);
        // 6 kills × 4 + 1 headshot × 13 = 37; what is left over is the base reward of 100 to 199.
        Assert.InRange(int.Parse(Over.txtCoins.text) - (6 * 4 + 13), 100, 199);
        Assert.Equal(1, PlayerPrefs.GetInt(Map.CONST_KILLED_FINISH + 0));
        Assert.Equal(1, PlayerPrefs.GetInt(Map.CONST_HEADSHOOT_FINISH + 0));
        // Finishing past passTimeTarget leaves the time flag unset while the kill and headshot
        // flags are saved.
        Assert.False(PlayerPrefs.HasKey(Map.CONST_TIME_FINISH + 0));
        Play.NoErrors();
    }

    [Fact] // From the menu's tiles, winning Kill, Bomb, Team and Rescue in turn unlocks each next map up to Life.
    public void Rounds_WinningEachMapInTurnUnlocksTheNext()
    {
        Play.Start("Menu");
        for (int i = 0; i < 4; i++)
        {
            // The next map's lock overlay is on before the current map is won.
            Assert.True(MenuPanel.Instance.mapItems[i + 1].locked.activeSelf);
            // Clicking map tile i goes through the loading screen into that map's Play scene.
            MenuPanel.Instance.mapItems[i].clikc.onClick.Invoke();
            Assert.True(EngineHost.RunUntil(() => Play.Scene.StartsWith("Play"), 10));
            EngineHost.Frame();
            Play.Tough();
            // Bomb mode needs the bomb cleared before kills can win; about three seconds on it
            // does that.
            if (Round is BombModeControll)
            {
                Play.Player.position = EngineHost.FindAll<BombObject>()[0].transform.position;
                EngineHost.Run(3.1f);
            }
            // Rescue mode needs the hostage secured; one frame at its position is enough for the
            // trigger.
            if (Round is RescueControll)
            {
                Play.Player.position = EngineHost.FindAll<Hostage>()[0].transform.position;
                EngineHost.Frame();
            }
            Play.KillWaves();
            Assert.Equal("胜利", Over.txtResult.text);
            Over.btnCollect.onClick.Invoke();
            // Collecting returns to the Menu within a second, where the next tile's lock overlay
            // is now hidden.
            Assert.True(EngineHost.RunUntil(() => Play.Scene == "Menu", 1));
            EngineHost.Frame();
            Assert.False(MenuPanel.Instance.mapItems[i + 1].locked.activeSelf);
        }
        // The loop stops at index 3, so map 4 is only unlocked, and it is expected to be the Life
        // mode.
        Assert.Equal(GameMode.Life, MapManager.Instance.mapList[4].Mode);
        Play.NoErrors();
    }
}
