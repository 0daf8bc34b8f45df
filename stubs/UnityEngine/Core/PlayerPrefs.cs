// Stand-in for UnityEngine.PlayerPrefs: a real key-value store kept in a JSON file under
// Application.persistentDataPath, written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity stores these in the registry on Windows and in a plist on macOS, not in a file
        /// under persistentDataPath.
        /// </summary>
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Read()
        {
            var path = FilePath;
            if (!File.Exists(path)) return new Dictionary<string, object>();
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path)) ?? new Dictionary<string, object>();
        }

        static void Write(Dictionary<string, object> prefs) { File.WriteAllText(FilePath, JsonConvert.SerializeObject(prefs)); }

        static void Set(string key, object value)
        {
            var prefs = Read();
            prefs[key] = value;
            Write(prefs);
        }

        static bool TryGet(string key, out object value) { return Read().TryGetValue(key, out value); }

        public static void SetInt(string key, int value) { Set(key, (long)value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return TryGet(key, out v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static void DeleteAll() { Write(new Dictionary<string, object>()); }

    }
}
