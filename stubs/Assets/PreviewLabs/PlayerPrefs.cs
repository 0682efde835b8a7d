// Stand-in for the PreviewLabs PlayerPrefs asset (with the Color calls this project added): its
// values are kept under their own key prefix in the stand-in engine's PlayerPrefs store, which
// saves them to a file under Application.persistentDataPath on every Set.
using System.Globalization;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        private const string Prefix = "PreviewLabs.";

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
            return UnityEngine.PlayerPrefs.GetInt(Prefix + key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            UnityEngine.PlayerPrefs.SetInt(Prefix + key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return UnityEngine.PlayerPrefs.GetFloat(Prefix + key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            UnityEngine.PlayerPrefs.SetFloat(Prefix + key, value);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public static void SetBool(string key, bool value)
        {
            SetInt(key, value ? 1 : 0);
        }

        /// <summary>
        /// A colour is kept as "r;g;b;a".
        /// </summary>
        public static Color GetColor(string key, Color defaultValue)
        {
            string value = UnityEngine.PlayerPrefs.GetString(Prefix + key, null);
            if (value == null)
                return defaultValue;
            string[] c = value.Split(';');
            return new Color(Number(c[0]), Number(c[1]), Number(c[2]), Number(c[3]));
        }

        public static void SetColor(string key, Color value)
        {
            UnityEngine.PlayerPrefs.SetString(Prefix + key, Text(value.r) + ";" + Text(value.g) + ";" + Text(value.b) + ";" + Text(value.a));
        }

        public static void Flush()
        {
            UnityEngine.PlayerPrefs.Save();
        }
    }
}
