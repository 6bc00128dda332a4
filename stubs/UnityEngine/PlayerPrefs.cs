// Stand-in for the Unity engine: settings kept by key in a file in Application.persistentDataPath,
// so they outlive the program. The file is read when first needed and written on each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>The file's name in the data folder: one key a line, as "type key value" (key and strings escaped).</summary>
        public const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        /// <summary>The int stored under the key; 0 if there is none or it holds another type.</summary>
        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;

        /// <summary>The float stored under the key; 0 if there is none or it holds another type.</summary>
        public static float GetFloat(string key) => Values.TryGetValue(key, out object v) && v is float f ? f : 0f;

        /// <summary>The string stored under the key; "" if there is none or it holds another type.</summary>
        public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Write();
        }

        /// <summary>Writes the keys to the file (each change is written already).</summary>
        public static void Save() => Write();

        /// <summary>Host-facing: forgets the keys in memory; they are read again from the data folder when next needed.</summary>
        public static void Reload() => values = null;

        static void Set(string key, object value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            Values[key] = value;
            Write();
        }

        static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        static void Load()
        {
            values = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split(' ');
                if (parts.Length != 3) continue;
                string key = Uri.UnescapeDataString(parts[1]);
                switch (parts[0])
                {
                    case "int":
                        if (int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i;
                        break;
                    case "float":
                        if (float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) values[key] = f;
                        break;
                    case "string":
                        values[key] = Uri.UnescapeDataString(parts[2]);
                        break;
                }
            }
        }

        static void Write()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string key = Uri.EscapeDataString(kv.Key);
                switch (kv.Value)
                {
                    case int i: lines.Add("int " + key + " " + i.ToString(CultureInfo.InvariantCulture)); break;
                    case float f: lines.Add("float " + key + " " + f.ToString("R", CultureInfo.InvariantCulture)); break;
                    case string s: lines.Add("string " + key + " " + Uri.EscapeDataString(s)); break;
                }
            }
            File.WriteAllLines(FilePath, lines);
        }
    }
}
