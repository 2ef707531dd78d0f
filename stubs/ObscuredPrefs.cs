// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): it keeps
// its values through the PlayerPrefs stand-in, not obscured.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static string GetString(string key, string defaultValue) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue; }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
        public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
        public static void Save() { PlayerPrefs.Save(); }
    }
}
