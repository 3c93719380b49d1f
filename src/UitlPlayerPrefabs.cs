/*
 * Getters pass straight to UnityEngine.PlayerPrefs; setters store the value, then call Save, and
 * SetBool goes through SetInt, so it gets the same flush.
 */
namespace UitlPlayerPrefabs
{
    /// <summary>
    /// PlayerPrefs with bools stored as 0 or 1; every set is saved at once.
    /// </summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key)
        {
            return UnityEngine.PlayerPrefs.GetInt(key);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return UnityEngine.PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            UnityEngine.PlayerPrefs.SetInt(key, value);
            UnityEngine.PlayerPrefs.Save();
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return UnityEngine.PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            UnityEngine.PlayerPrefs.SetFloat(key, value);
            UnityEngine.PlayerPrefs.Save();
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            // A stored int other than 1, such as 2 or -1, reads as false; a missing key reads as
            // the default, which is turned into 1 or 0 before the lookup.
            return UnityEngine.PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public static void SetBool(string key, bool value)
        {
            SetInt(key, value ? 1 : 0);
        }
    }
}
