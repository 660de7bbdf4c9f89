// Stands in for UnityEngine.PlayerPrefs: settings in memory, kept in the small JSON file at FilePath when the
// host names one.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
        }

        private static Store _store = new Store();
        private static string _filePath;

        // Setting it loads the file if there is one; every change is written to it.
        public static string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                _store = value != null && File.Exists(value) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(value)) : new Store();
            }
        }

        public static bool HasKey(string key) { return _store.Strings.ContainsKey(key) || _store.Floats.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { return _store.Strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return _store.Floats.TryGetValue(key, out var v) ? v : defaultValue; }

        public static void SetString(string key, string value) { DeleteKey(key); _store.Strings[key] = value; Save(); }
        public static void SetFloat(string key, float value) { DeleteKey(key); _store.Floats[key] = value; Save(); }

        public static void DeleteKey(string key)
        {
            _store.Strings.Remove(key);
            _store.Floats.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            _store = new Store();
            Save();
        }

        /// <summary>
        /// With FilePath null nothing is written, so values live only in memory and are lost at
        /// exit, whereas Unity keeps PlayerPrefs on the device.
        /// </summary>
        public static void Save()
        {
            if (_filePath != null) File.WriteAllText(_filePath, JsonSerializer.Serialize(_store));
        }
    }
}
