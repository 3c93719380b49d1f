/*
 * Drives each match mode through Play.Match and the engine host, then reads the HUD kill text,
 * live soldier counts and the over panel to pin down when a round ends and with which result. The
 * IsType checks tie map ids 0, 1, 2, 4 and 3 to the Kill, Bomb, Team, Life and Rescue controllers.
 * The player moves either by setting its transform directly or by pushing the on-screen stick
 * through TouchMove's pointer handlers. Every test starts a fresh match and checks Play.NoErrors,
 * which fails on any logged exception.
 */
using System.Collections.Generic;
using ParagonAI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Jobs 10-14: the five match modes from GameMgr, and the rules each mode's round end rests on.
public class ModeTests
{
    static GamePanel Hud => PanelBase<GamePanel>.Instance;
    static OverPanel Over => PanelBase<OverPanel>.Instance;
    /// <summary>
    /// The round counts as over once the over panel's root object is active.
    /// </summary>
    static bool Ended => Over.UIGameObject.activeSelf;

    /// <summary>
    /// Each mode scene is expected to hold at least one of these; indexing [0] throws otherwise.
    /// </summary>
    static BombObject Bomb => EngineHost.FindAll<BombObject>()[0];
    static Hostage Hostage => EngineHost.FindAll<Hostage>()[0];
    /// <summary>
    /// The bar is the parent of the fill image, so its active state shows or hides the whole
    /// progress widget.
    /// </summary>
    static GameObject BombBar => Hud.imgBombProgress.transform.parent.gameObject;
    static GameObject TeamBar => Hud.imgTeamProgress.transform.parent.gameObject;

    /// <summary>
    /// A press at the origin followed by a drag to dir * 100 leaves the stick held in that
    /// direction until Release lifts it.
    /// </summary>
    static void Drag(Vector2 dir)
    {
        TouchMove.Instance.OnPointerDown(new PointerEventData { position = Vector2.zero });
        TouchMove.Instance.OnDrag(new PointerEventData { position = dir * 100 });
    }

    static void Release() => TouchMove.Instance.OnPointerUp(new PointerEventData());

    // Walks the player forward into the hostage's trigger with the move stick.
    static Hostage Rescue()
    {
        Hostage h = Hostage;
        Drag(Vector2.up);
        // RunUntil returns false if the hostage is not secured within 3 simulated seconds, failing
        // the test rather than hanging.
        Assert.True(EngineHost.RunUntil(() => h.secure, 3));
        Release();
        return h;
    }

    static void AssertOver(string result, string killed)
    {
        Assert.True(Ended);
        Assert.Equal(result, Over.txtResult.text);
        Assert.Equal(killed, Over.txtKilled.text);
    }

    [Fact]
    public void Job10_KillModeWinsWhenAllEnemiesDie()
    {
        Play.Match(0);
        // Map 0 is expected to be the Kill mode.
        Assert.IsType<AnnihilateControll>(GameMgr.Instance.gameControll);
        Assert.Equal(4, Play.Team(2).Count);
        // The target of 6 is two more than the 4 enemies on the field, so a second wave has to
        // come before the round can be won.
        Assert.Equal("0/6", Hud.txtKilled.text);
        Play.Hit(Play.Team(2)[0], 10000);
        Assert.Equal("1/6", Hud.txtKilled.text);
        // Lets the destroy of the first dead enemy land, so KillAll's list holds only the 3 still
        // alive.
        EngineHost.Frame();
        Play.KillAll(2);
        // 1 + 3 = 4 kills, still short of 6, so the round must not have ended.
        Assert.Equal("4/6", Hud.txtKilled.text);
        Assert.False(Ended);
        // The second wave of 2 arrives within 3 seconds; killing it makes 6/6.
        Assert.True(EngineHost.RunUntil(() => Play.Team(2).Count == 2, 3));
        Play.KillAll(2);
        AssertOver("胜利", "6/6");
        Assert.Empty(Play.Team(2));
        Play.NoErrors();
    }

    [Fact]
    public void Job11_BombModeClearsBombAndWins()
    {
        Play.Match(1);
        Assert.IsType<BombModeControll>(GameMgr.Instance.gameControll);
        Play.Tough();
        BombObject bomb = Bomb;
        MapMarker marker = bomb.GetComponent<MapMarker>();
        // The bomb is placed at one of two fixed spots, so either position is accepted.
        Assert.Contains(bomb.transform.position, new[] { new Vector3(0, 0, 5), new Vector3(5, 0, 0) });
        Assert.Contains(marker, MapMarker.markers);
        Assert.False(BombBar.activeSelf);

        Play.Player.position = bomb.transform.position;
        EngineHost.Frame();
        Assert.True(BombBar.activeSelf);
        // About 3 seconds inside the trigger clears the bomb: the bar hides, its map marker
        // unregisters and the Unity object is destroyed, which makes it test false.
        EngineHost.Run(3.1f);
        Assert.False(BombBar.activeSelf);
        Assert.DoesNotContain(marker, MapMarker.markers);
        Assert.False(bomb);
        // A cleared bomb alone does not win; the kill target still has to be met.
        Assert.False(Ended);

        Play.KillAll(2);
        Assert.Equal("4/6", Hud.txtKilled.text);
        // The second wave of 2 has already spawned during KillAll's frames.
        Assert.Equal(2, Play.Team(2).Count);
        Assert.False(Ended);
        Play.KillAll(2);
        AssertOver("胜利", "6/6");
        Play.NoErrors();
    }

    [Fact]
    public void Job12_TeamModeReplacesKilledEnemy()
    {
        Play.Match(2);
        TeamControll team = Assert.IsType<TeamControll>(GameMgr.Instance.gameControll);
        Assert.Equal(3, Play.Team(1).Count);
        Assert.Equal(4, Play.Team(2).Count);
        Play.Hit(Play.Team(2)[0], 10000);
        EngineHost.Frame();
        // A single kill raises both counters by one.
        Assert.Equal(1, team.killedNum);
        Assert.Equal(1, team.team1Killed);
        Assert.Equal(3, Play.Team(2).Count);
        // The replacement enemy must not appear before about 1.8 s; the next 0.3 s brings the
        // count back to 4.
        EngineHost.Run(1.8f);
        Assert.Equal(3, Play.Team(2).Count);
        EngineHost.Run(0.3f);
        Assert.Equal(4, Play.Team(2).Count);
        Assert.False(Ended);
        Play.NoErrors();
    }

    [Fact]
    public void Job13_LifeModeReplacesKillsUntilTimeOut()
    {
        Play.Match(4);
        Assert.IsType<LifeTimeControll>(GameMgr.Instance.gameControll);
        Play.Tough();
        Assert.Equal(4, Play.Team(2).Count);
        // In this mode the kill text is a bare count with no target after it.
        Assert.Equal("0", Hud.txtKilled.text);
        Play.KillAll(2);
        Play.KillAll(2);
        // Each KillAll clears all 4, and replacements refill the field in time for the second
        // call: 4 + 4 = 8.
        Assert.Equal("8", Hud.txtKilled.text);
        Assert.Equal(4, Play.Team(2).Count);
        Assert.False(Ended);
        // Kills alone never end this mode; only the clock does.
        EngineHost.Run(5);
        Assert.False(Ended);
        // Skip the clock to its last two seconds: the round ends when it runs out.
        GameMgr.Instance.gameControll.minute = 0;
        GameMgr.Instance.gameControll.second = 2;
        Assert.True(EngineHost.RunUntil(() => Ended, 3.5f));
        // The over panel pairs the 8 kills with a second figure of 5.
        Assert.Equal("8/5", Over.txtKilled.text);
        Play.NoErrors();
    }

    [Fact]
    public void Job14_RescueModeHostageFollowsAndRoundIsWon()
    {
        Play.Match(3);
        Assert.IsType<RescueControll>(GameMgr.Instance.gameControll);
        Play.Tough();
        Assert.Equal(4, Play.Team(2).Count);
        // The target equals the 4 enemies, so a single wave can meet it.
        Assert.Equal("0/4", Hud.txtKilled.text);
        Hostage h = Rescue();
        // Securing the hostage plays the FollowMe clip on the game sound source.
        Assert.Equal("FollowMe", AudioSourceManager.Instance.GameSoundSource.clip.name);

        // The player backs away for 2.5 s, then stops; the gap measured after release is the
        // baseline.
        Drag(-Vector2.up);
        EngineHost.Run(2.5f);
        Release();
        float gap = Vector3.Distance(Play.Player.position, h.transform.position);
        EngineHost.Run(1);
        Assert.True(h.transform.position.z < 7);
        // A second later the hostage has closed in on the player, so it follows once secured.
        Assert.True(Vector3.Distance(Play.Player.position, h.transform.position) < gap);

        Play.KillAll(2);
        AssertOver("胜利", "4/4");
        Play.NoErrors();
    }

    [Fact]
    public void Rescue_NeedsHostageAndAllKills()
    {
        // Secure hostage, killTarget kills: not yet won.
        Play.Match(3);
        Play.Tough();
        Rescue();
        // Two single kills, each given a frame so the destroy lands before the next Team(2)
        // lookup.
        Play.Hit(Play.Team(2)[0], 10000);
        EngineHost.Frame();
        Play.Hit(Play.Team(2)[0], 10000);
        EngineHost.Frame();
        Assert.Equal("2/4", Hud.txtKilled.text);
        Assert.False(Ended);
        // A dead hostage loses the round.
        Hostage.ApplyDamage(101, Vector3.forward, Play.Player.position, Play.Player, true, false);
        AssertOver("失败", "2/4");
        Play.NoErrors();

        // Every enemy dead without the hostage: the round goes on until the rescue wins it.
        Play.Match(3);
        Play.Tough();
        Play.KillAll(2);
        Assert.Equal("4/4", Hud.txtKilled.text);
        // A second with the target met shows that kills alone do not finish Rescue.
        EngineHost.Run(1);
        Assert.False(Ended);
        Rescue();
        AssertOver("胜利", "4/4");
        Play.NoErrors();
    }

    [Fact]
    public void Bomb_NeedsBombClearedAndKeepsProgress()
    {
        Play.Match(1);
        Play.Tough();
        Play.KillAll(2);
        // Two KillAll calls cover the first wave of 4 and the second of 2.
        Play.KillAll(2);
        Assert.Equal("6/6", Hud.txtKilled.text);
        EngineHost.Run(1);
        // The kill target is met, but without the bomb cleared the round goes on.
        Assert.False(Ended);

        // One second in the trigger, then away: the bar hides and the progress stays.
        BombObject bomb = Bomb;
        Play.Player.position = bomb.transform.position;
        EngineHost.Run(1);
        Play.Player.position = new Vector3(0, 1.2f, -20);
        EngineHost.Frame();
        Assert.False(BombBar.activeSelf);
        float kept = Hud.imgBombProgress.fillAmount;
        // One of about three seconds gives roughly a third of the fill, so the bar fills linearly
        // over time spent in the trigger.
        Assert.InRange(kept, 0.3f, 0.37f);
        EngineHost.Run(1);
        // Out of the trigger the fill neither decays nor resets.
        Assert.Equal(kept, Hud.imgBombProgress.fillAmount);
        // The bomb object still exists because the fill stopped short of 1.
        Assert.True(bomb);

        // Back in: it goes on from there and clears in the remaining two seconds.
        Play.Player.position = bomb.transform.position;
        EngineHost.Frame();
        Assert.True(BombBar.activeSelf);
        Assert.True(Hud.imgBombProgress.fillAmount > kept);
        // About two thirds remain, roughly 2 s at the same rate, so 2.1 s is enough to clear it
        // and win.
        Assert.True(EngineHost.RunUntil(() => Ended, 2.1f));
        AssertOver("胜利", "6/6");
        Play.NoErrors();
    }

    [Fact]
    public void Team_EitherSideAtLimitEndsRound()
    {
        // teamEnemyNum is static and outlives a match, so the finally block restores it even when
        // an assert fails.
        try
        {
            // With a limit of 2, the second enemy kill ends the round.
            GameRoot.teamEnemyNum = 2;
            Play.Match(2);
            Play.Hit(Play.Team(2)[0], 10000);
            EngineHost.Frame();
            Assert.False(Ended);
            Play.Hit(Play.Team(2)[0], 10000);
            EngineHost.Frame();
            // The kill text still shows 6 as its second figure even though the limit is 2.
            AssertOver("胜利", "2/6");
            Play.NoErrors();

            // Allies fall to enemy fire, not the player's.
            Play.Match(2);
            // Damage with a null source and the headshot flag false stands for enemy fire; two
            // allied deaths reach the limit and lose the round.
            Play.Team(1)[0].healthScript.ApplyDamage(10000, Vector3.back, Vector3.zero, null, false, false);
            EngineHost.Frame();
            Assert.False(Ended);
            Play.Team(1)[0].healthScript.ApplyDamage(10000, Vector3.back, Vector3.zero, null, false, false);
            EngineHost.Frame();
            AssertOver("失败", "0/6");
            Play.NoErrors();
        }
        finally
        {
            GameRoot.teamEnemyNum = 16;
        }
    }

    [Fact]
    public void Team_PlayerRespawnsAfterDeath()
    {
        Play.Match(2);
        HealthController hp = GameMgr.Instance.healthController;
        // 100 damage takes the player from full health to exactly 0.
        hp.BulletDamage(100, Vector3.forward);
        Assert.Equal(0, hp.CurrentHP);
        EngineHost.Frame();
        // In Team mode, death shows the respawn bar rather than ending the round.
        Assert.True(TeamBar.activeSelf);
        Assert.False(Ended);
        Assert.True(EngineHost.RunUntil(() => Hud.txtTeamProgress.text == "100%", 2.5f));
        // While the bar reads 100% the player still sits at its death position; the move comes in
        // the following frames.
        Assert.Equal(new Vector3(0, 1.2f, 0), Play.Player.position);
        Assert.True(EngineHost.RunUntil(() => !TeamBar.activeSelf, 0.1f));
        // After the bar hides, the player stands at the respawn point with full health.
        Assert.Equal(new Vector3(-4, 0, -2), Play.Player.position);
        Assert.Equal("100%", Hud.txtTeamProgress.text);
        Assert.Equal(100, hp.CurrentHP);
        Play.NoErrors();
    }
}
