// Stand-in for Unity's UnityEngine.PlayerPrefs: kept in playerprefs.json in the data folder, written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null) Load();
                return prefs;
            }
        }

        internal static void Load()
        {
            prefs = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (JProperty p in JObject.Parse(File.ReadAllText(FilePath)).Properties())
                prefs[p.Name] = p.Value.Type == JTokenType.Integer ? (int)p.Value : (object)(string)p.Value;
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Prefs.Remove(key);
            Save();
        }

        public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs, Formatting.Indented));

        static void Set(string key, object value)
        {
            Prefs[key] = value;
            Save();
        }
    }
}
