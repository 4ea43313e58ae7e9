// Stand-in for UnityEngine.PlayerPrefs (no engine here): int/float/string values kept in <Application.persistentDataPath>/PlayerPrefs.json.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{

    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store s_Store;
        static string s_Path;
        static bool s_Dirty;
        static readonly object s_Lock = new object();

        // Stand-in API: the file the values are kept in.
        public static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Data
        {
            get
            {
                if (s_Store != null) return s_Store;
                s_Path = FilePath;
                // A file that fails to parse, or parses to null, leaves an empty store with only a
                // warning, and the next Save writes that empty store over the file.
                try { s_Store = File.Exists(s_Path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(s_Path)) : null; }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: unreadable " + s_Path + ": " + e.Message); }
                s_Store = s_Store ?? new Store();
                return s_Store;
            }
        }

        static void Remove(string key) { var d = Data; d.ints.Remove(key); d.floats.Remove(key); d.strings.Remove(key); }

        public static void SetInt(string key, int value) { lock (s_Lock) { Remove(key); Data.ints[key] = value; s_Dirty = true; } }
        public static void SetString(string key, string value) { lock (s_Lock) { Remove(key); Data.strings[key] = value ?? ""; s_Dirty = true; } }
        public static int GetInt(string key, int defaultValue) { lock (s_Lock) return Data.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { lock (s_Lock) return Data.strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static bool HasKey(string key) { lock (s_Lock) { var d = Data; return d.ints.ContainsKey(key) || d.floats.ContainsKey(key) || d.strings.ContainsKey(key); } }

        public static void Save()
        {
            lock (s_Lock)
            {
                // A Save that comes before any read or write writes nothing, because no store has
                // been loaded yet.
                if (s_Store == null) return;
                Directory.CreateDirectory(Path.GetDirectoryName(s_Path));
                File.WriteAllText(s_Path, JsonConvert.SerializeObject(s_Store, Formatting.Indented));
                s_Dirty = false;
            }
        }

        internal static void FlushIfDirty() { if (s_Dirty) Save(); }

        // Saves pending changes and drops the cache (the next read loads the file of the current persistentDataPath).
        internal static void Unload() { lock (s_Lock) { FlushIfDirty(); s_Store = null; s_Dirty = false; } }
    }
}
