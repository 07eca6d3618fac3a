// Stands in for the Unity engine, which cannot run here: saved preferences, kept in a plain text
// file in the working directory, one key and value a line.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> _prefs;

        /// <summary>
        /// Read from the file at first use.
        /// </summary>
        private static Dictionary<string, string> Prefs
        {
            get
            {
                if (_prefs == null)
                {
                    // Unlike Unity, which keeps preferences in a per-product store such as the
                    // Windows registry, this stub reads a text file in the working directory. Each
                    // working directory therefore has its own preferences.
                    _prefs = File.Exists(FileName)
                        ? File.ReadAllLines(FileName).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return _prefs;
            }
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Prefs.TryGetValue(key, out var value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Prefs.TryGetValue(key, out var value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            return Prefs.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
        }

        public static void Save()
        {
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }
}
