// Stand-in for the Unity engine: SceneManager and Scene over the build list the host fills. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static int s_Active = -1, s_Pending = -1;

        public static Scene GetActiveScene() =>
            new Scene { name = s_Active >= 0 ? scenes[s_Active].Key : "", buildIndex = s_Active };

        public static void LoadScene(string sceneName) => LoadScene(Index(sceneName));
        public static void LoadScene(int sceneBuildIndex)
        {
            if (Valid(sceneBuildIndex)) s_Pending = sceneBuildIndex;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(Index(sceneName));
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (!Valid(sceneBuildIndex)) return null;
            var op = new AsyncOperation { sceneIndex = sceneBuildIndex };
            loads.Add(op);
            return op;
        }

        static int Index(string sceneName)
        {
            int i = scenes.FindIndex(s => s.Key == sceneName);
            if (i < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            return i < 0 ? int.MinValue : i;
        }

        static bool Valid(int index)
        {
            if (index >= 0 && index < scenes.Count) return true;
            if (index != int.MinValue) Debug.LogError("Scene with build index " + index + " couldn't be loaded because it is not in the build settings.");
            return false;
        }

        // End of a frame: a requested LoadScene, else the oldest async load once its activation is allowed.
        internal static bool EndOfFrame()
        {
            AsyncOperation op = null;
            int target = s_Pending;
            s_Pending = -1;
            if (target < 0 && loads.Count > 0 && loads[0].allowSceneActivation)
            {
                op = loads[0];
                loads.RemoveAt(0);
                target = op.sceneIndex;
            }
            if (target < 0) return false;
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.transform.parent == null && !go.destroyed && !go.keepOnLoad && !go.IsAsset) Engine.DestroyNow(go);
            s_Active = target;
            Engine.Build(scenes[target].Value);
            // Progress is set only here, jumping to 1 in the frame the scene is built. In Unity it
            // rises during loading and halts at 0.9 while allowSceneActivation is false.
            if (op != null) { op.progress = 1f; op.isDone = true; }
            return true;
        }

        internal static void Reset()
        {
            scenes.Clear();
            loads.Clear();
            s_Active = s_Pending = -1;
        }
    }
}
