// Stand-in for the PreviewLabs PlayerPrefs asset (with the Color calls this project added): a
// key-value store kept in PreviewLabsPlayerPrefs.txt under Application.persistentDataPath, one
// "key<TAB>value" a line. It is read on first use and read again when persistentDataPath changes;
// every Set and Flush writes the whole file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        private const string FileName = "PreviewLabsPlayerPrefs.txt";
        private static Dictionary<string, string> values;
        private static string folder;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || folder != Application.persistentDataPath)
                {
                    folder = Application.persistentDataPath;
                    values = new Dictionary<string, string>();
                    string path = Path.Combine(folder, FileName);
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return values;
            }
        }

        private static string Get(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : null;
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            Flush();
        }

        private static string Text(float f)
        {
            return f.ToString("R", CultureInfo.InvariantCulture);
        }

        private static float Number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value = Get(key);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string value = Get(key);
            return value == null ? defaultValue : Number(value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, Text(value));
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            string value = Get(key);
            return value == null ? defaultValue : value == "True";
        }

        public static void SetBool(string key, bool value)
        {
            Set(key, value ? "True" : "False");
        }

        /// <summary>
        /// A colour is kept as "r;g;b;a".
        /// </summary>
        public static Color GetColor(string key, Color defaultValue)
        {
            string value = Get(key);
            if (value == null)
                return defaultValue;
            string[] c = value.Split(';');
            return new Color(Number(c[0]), Number(c[1]), Number(c[2]), Number(c[3]));
        }

        public static void SetColor(string key, Color value)
        {
            Set(key, Text(value.r) + ";" + Text(value.g) + ";" + Text(value.b) + ";" + Text(value.a));
        }

        public static void Flush()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, FileName), lines);
        }
    }
}
