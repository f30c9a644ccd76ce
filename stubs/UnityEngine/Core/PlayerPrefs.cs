// Stand-in for Unity's PlayerPrefs: string keys in memory, written to a JSON file by Save and read when Path is set.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string path;

        /// <summary>The file Save writes; setting it loads that file, or starts empty when there is none.</summary>
        public static string Path
        {
            get { return path; }
            set
            {
                path = value;
                values = File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>();
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(values));
        }
    }
}
