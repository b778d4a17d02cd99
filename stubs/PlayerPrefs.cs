// Stand-in for Unity's PlayerPrefs: the saved game, kept in a JSON file so that it survives the
// program's restart. The file is named by the environment variable PLAYERPREFS_PATH, else
// PlayerPrefs.json in the current folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string _path;
        static Dictionary<string, string> _values;

        // Read again whenever the setting points at another file.
        static Dictionary<string, string> Values
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.json";
                if (path != _path)
                {
                    _path = path;
                    _values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every Set writes the whole file at once in this stub, while Unity keeps changes in
            // memory until PlayerPrefs.Save or a normal quit.
            File.WriteAllText(_path, JsonSerializer.Serialize(_values));
        }

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetString(string key, string value) => Set(key, value);

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out string value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float result) ? result : defaultValue;

        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out string value) ? value : defaultValue;

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(_path);
        }
    }
}
