// Stand-in for Unity's UnityEngine.PlayerPrefs: one JSON file, prefs.json, in
// Application.persistentDataPath, read on first use and written at each change.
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
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };
        static Store store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

        static Store S
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options) : new Store();
                return store;
            }
        }

        internal static void Forget() { store = null; }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(S, options)); }

        static void Remove(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }

        public static int GetInt(string key, int defaultValue = 0) { return S.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return S.floats.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return S.strings.TryGetValue(key, out var v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { Remove(key); S.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); S.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); S.strings[key] = value; Save(); }

        public static bool HasKey(string key) { return S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Remove(key); Save(); }
        public static void DeleteAll() { store = new Store(); Save(); }
    }
}
