// Stand-in for the Unity engine: PlayerPrefs, kept in PlayerPrefs.json in the working folder. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true, WriteIndented = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };
        static Store s_Store;

        static string FilePath => Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.json");

        static Store S
        {
            get
            {
                if (s_Store != null) return s_Store;
                try { s_Store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options) : null; }
                catch (Exception e) when (e is JsonException || e is IOException) { s_Store = null; }
                return s_Store ??= new Store();
            }
        }

        static T Get<T>(Dictionary<string, T> d, string key, T defaultValue) => d.TryGetValue(key, out T v) ? v : defaultValue;
        /// <summary>
        /// Each set writes the whole file at once, while Unity keeps changes in memory until Save
        /// is called or the application quits.
        /// </summary>
        static void Set<T>(Dictionary<string, T> d, string key, T value)
        {
            DeleteKey(key);
            d[key] = value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(S.ints, key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(S.floats, key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(S.strings, key, defaultValue);
        public static void SetInt(string key, int value) => Set(S.ints, key, value);
        public static void SetFloat(string key, float value) => Set(S.floats, key, value);
        public static void SetString(string key, string value) => Set(S.strings, key, value);
        public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key);
        }

        public static void DeleteAll()
        {
            s_Store = new Store();
            Save();
        }

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(S, options));

        // The next access reads the file again, as a new process would.
        internal static void Unload() => s_Store = null;
    }
}
