// Stand-in for the Unity engine: EngineHost, the host's handle (build list, prefabs, frames, reset); not Unity API. Not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static List<string> Log { get; } = new List<string>();

        public static void AddScene(string name, Action build) => SceneManager.scenes.Add(new KeyValuePair<string, Action>(name, build));
        public static void RegisterResource(string path, Object asset) => Resources.registered[path] = asset;

        // An asset root: no lifecycle, outside every scene, survives loads; Instantiate gives a live copy.
        public static GameObject Prefab(string name) => new GameObject(name) { assetRoot = true };

        public static void Frame() => Engine.Frame();

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.Step - 1e-3);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            int frames = (int)Math.Ceiling(maxSeconds / Time.Step - 1e-3);
            for (int i = 0; i < frames; i++)
            {
                if (done()) return true;
                Frame();
            }
            return done();
        }

        public static void Reset()
        {
            Engine.Reset();
            SceneManager.Reset();
            Resources.Reset();
            Physics.Reset();
            Time.Reset();
            PlayerPrefs.Unload();
            Log.Clear();
        }

        public static List<T> FindAll<T>()
        {
            var list = new List<T>();
            foreach (GameObject go in Engine.objects)
            {
                if (!Engine.Running(go)) continue;
                if (go is T g) list.Add(g);
                foreach (Component c in go.components) if (c is T t) list.Add(t);
            }
            return list;
        }

        public static List<UI.Text> ActiveTexts() => FindAll<UI.Text>().FindAll(t => t.enabled);
    }
}
