// Stand-in for Unity's UnityEngine.PlayerPrefs: key/value settings kept in a file in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // File format: one entry a line, "<type char> <base64 key> <base64 value>", type i (int), f (float) or s (string).
        static Dictionary<string, KeyValuePair<char, string>> s_values;
        static readonly object s_lock = new object();

        /// <summary>
        /// Unity keeps PlayerPrefs in a per-platform store, such as the registry on Windows or a
        /// plist on macOS. It does not use a file in persistentDataPath.
        /// </summary>
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, KeyValuePair<char, string>> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, KeyValuePair<char, string>>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split(' ');
                        if (p.Length != 3 || p[0].Length != 1) continue;
                        s_values[Decode(p[1])] = new KeyValuePair<char, string>(p[0][0], Decode(p[2]));
                    }
                return s_values;
            }
        }

        static string Encode(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s ?? "")); }
        static string Decode(string s) { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }

        static void Set(string key, char type, string value)
        {
            lock (s_lock)
            {
                Values[key] = new KeyValuePair<char, string>(type, value);
                // Unity holds set values in memory and writes them on Save or at application quit.
                // Here every set rewrites the whole file.
                Save();
            }
        }

        static bool TryGet(string key, char type, out string value)
        {
            lock (s_lock)
            {
                KeyValuePair<char, string> v;
                if (key != null && Values.TryGetValue(key, out v) && v.Key == type) { value = v.Value; return true; }
                value = null;
                return false;
            }
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v;
            return TryGet(key, 'i', out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string v;
            return TryGet(key, 'f', out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key)
        {
            string v;
            return TryGet(key, 's', out v) ? v : "";
        }


        public static void DeleteKey(string key) { lock (s_lock) { if (key != null && Values.Remove(key)) Save(); } }

        public static void DeleteAll() { lock (s_lock) { Values.Clear(); Save(); } }

        // Every set already writes the file (a crash keeps the values); Save writes it again.
        public static void Save()
        {
            lock (s_lock)
            {
                StringBuilder sb = new StringBuilder();
                foreach (var e in Values) sb.Append(e.Value.Key).Append(' ').Append(Encode(e.Key)).Append(' ').Append(Encode(e.Value.Value)).Append('\n');
                string tmp = FilePath + ".tmp";
                File.WriteAllText(tmp, sb.ToString());
                File.Move(tmp, FilePath, true);
            }
        }
    }
}
