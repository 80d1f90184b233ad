// Stand-in for UnityEngine.PlayerPrefs, kept in the JSON file UnityEngine.StandIn.Player.PrefsPath (Unity can't be had here); only the members src/ calls.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store s_Store;
        static Store S { get { if (s_Store == null) Load(); return s_Store; } }

        internal static void Load()
        {
            s_Store = new Store();
            try
            {
                if (File.Exists(Player.PrefsPath))
                    s_Store = JsonSerializer.Deserialize<Store>(File.ReadAllText(Player.PrefsPath)) ?? new Store();
            }
            catch (JsonException e) { Debug.LogError("PlayerPrefs: unreadable " + Player.PrefsPath + ": " + e.Message); }
        }

        public static void Save()
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(Player.PrefsPath));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(Player.PrefsPath, JsonSerializer.Serialize(S, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
        public static void DeleteKey(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }

        static void Clear(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }
        public static void SetInt(string key, int value) { Clear(key); S.ints[key] = value; }
        public static void SetFloat(string key, float value) { Clear(key); S.floats[key] = value; }
        public static void SetString(string key, string value) { Clear(key); S.strings[key] = value ?? ""; }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => S.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => S.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => S.strings.TryGetValue(key, out var v) ? v : defaultValue;
    }
}
