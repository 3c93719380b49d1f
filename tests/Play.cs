using System.Collections.Generic;
using ParagonAI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Shared steps: a clean engine with empty PlayerPrefs and the example's scenes, and the ways a player
/// reaches a scene or a match.
/// </summary>
public static class Play
{
    public static void Start(string scene)
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Random.InitState(7);
        Scenes.Register();
        SceneManager.LoadScene(scene);
        EngineHost.Frame();
        EngineHost.Frame();
    }

    // A new run of the game at scene: clean engine, the saved PlayerPrefs kept (as after a restart).
    public static void Relaunch(string scene)
    {
        EngineHost.Reset();
        Scenes.Register();
        SceneManager.LoadScene(scene);
        EngineHost.Frame();
        EngineHost.Frame();
    }

    // Menu, then the loading screen for the chosen map, until its Play scene has started.
    public static void Match(int mapId)
    {
        Start("Menu");
        MapManager.Instance.currentMap = MapManager.Instance.mapList[mapId];
        SceneManager.LoadScene("LoadImg");
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name.StartsWith("Play"), 10));
        EngineHost.Frame();
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    public static Transform Player => GameMgr.Instance.playerCol.transform;

    // Live soldiers of a team (1 the player's side, 2 the enemy).
    public static List<BaseScript> Team(int team)
    {
        return EngineHost.FindAll<BaseScript>().FindAll(b => b.myTargetScript.myTeamID == team);
    }

    // A hit from the player's bullet, through the AI's HealthScript.
    public static void Hit(BaseScript ai, float damage)
    {
        ai.healthScript.ApplyDamage(damage, Vector3.forward, Player.position, Player, true, false);
    }

    // Kills every live soldier of the team, one frame apart so the destroys land.
    public static void KillAll(int team)
    {
        foreach (BaseScript ai in Team(team))
        {
            Hit(ai, 10000);
            EngineHost.Frame();
        }
    }

    // The player can't die while the test plays.
    public static void Tough()
    {
        GameMgr.Instance.healthController.maxHP = GameMgr.Instance.healthController.CurrentHP = 100000;
    }

    // Kills each wave as it comes until the round ends.
    public static void KillWaves()
    {
        while (!GameMgr.Instance.gameControll.gameover)
        {
            Assert.True(EngineHost.RunUntil(() => Team(2).Count > 0, 3));
            KillAll(2);
        }
    }

    public static void NoErrors()
    {
        Assert.DoesNotContain(EngineHost.Log, line => line.Contains("Exception"));
    }
}
