// The host plays the engine's part: it fills the build list (Scenes), starts a scene and runs frames.
// `dotnet run --project example` boots from scene 0 up to the menu; `-- Puzzle` starts that scene.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static string shown;

    public static void Main(string[] args)
    {
        Scenes.Register();
        if (args.Length > 0)
        {
            SceneManager.LoadScene(args[0]);
        }
        else
        {
            SceneManager.LoadScene(0);
        }
        EngineHost.Frame();
        if (args.Length > 0)
        {
            EngineHost.RunUntil(() => SceneIs(null), 3);
        }
        else
        {
            EngineHost.RunUntil(() => SceneIs("Menu"), 60);
            EngineHost.Run(1);
        }
        // The log lines were printed as they came: Debug.Log and the Android calls write to the console.
        Console.WriteLine("Active texts after " + Time.unscaledTime.ToString("0.00") + " s:");
        foreach (Text text in EngineHost.ActiveTexts())
        {
            Console.WriteLine("  " + text.gameObject.name + ": " + text.text);
        }
    }

    // Prints the active scene when it changes; true once it is the named one.
    static bool SceneIs(string name)
    {
        Scene scene = SceneManager.GetActiveScene();
        if (scene.name != shown)
        {
            shown = scene.name;
            Console.WriteLine("[" + Time.unscaledTime.ToString("0.00") + " s] scene " + scene.buildIndex + " " + scene.name + " is up");
        }
        return scene.name == name;
    }
}
