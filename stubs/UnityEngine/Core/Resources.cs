// Stand-in for the Unity engine: Resources.Load from host-registered assets or Resources/<path>.json. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true, Converters = { new JsonStringEnumConverter() },
        };

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        /// <summary>
        /// Only registered objects and JSON files whose m_Script property names a ScriptableObject
        /// type can load, and anything else gives null. Unity also loads prefabs, textures, audio
        /// and other kinds of asset from Resources folders.
        /// </summary>
        public static Object Load(string path)
        {
            if (registered.TryGetValue(path, out Object asset) || loaded.TryGetValue(path, out asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            string json = File.ReadAllText(file);
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                if (!doc.RootElement.TryGetProperty("m_Script", out JsonElement script)) return null;
                Type type = FindScriptableType(script.GetString());
                if (type == null) return null;
                var so = (ScriptableObject)JsonSerializer.Deserialize(json, type, options);
                so.name = Path.GetFileName(path);
                return loaded[path] = so;
            }
        }

        static Type FindScriptableType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(ScriptableObject).IsAssignableFrom(t)) return t;
            }
            return null;
        }

        internal static void Reset()
        {
            registered.Clear();
            loaded.Clear();
        }
    }
}
