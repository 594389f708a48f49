// Stand-in for Unity's engine (UnityEngine): player preferences, kept from one start to the next as Unity's player
// keeps them: in the file that the host names (EngineHost.PrefsPath; none: in memory only), read at the first use,
// written on Save() and when the program ends.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        static bool s_Loaded;
        static bool s_WriteAtExit;

        // The file's form: the values of each type by key.
        class Stored
        {
            public Dictionary<string, int> Int = new Dictionary<string, int>();
            public Dictionary<string, float> Float = new Dictionary<string, float>();
            public Dictionary<string, string> String = new Dictionary<string, string>();
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (!s_Loaded)
                {
                    s_Loaded = true;
                    Read();
                }
                return s_Values;
            }
        }

        static void Read()
        {
            string path = EngineHost.PrefsPath;
            if (path == null)
                return;
            if (!s_WriteAtExit)
            {
                s_WriteAtExit = true;
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => Save();
            }
            if (!File.Exists(path))
                return;
            Stored stored = JsonConvert.DeserializeObject<Stored>(File.ReadAllText(path));
            foreach (KeyValuePair<string, int> p in stored.Int)
                s_Values[p.Key] = p.Value;
            foreach (KeyValuePair<string, float> p in stored.Float)
                s_Values[p.Key] = p.Value;
            foreach (KeyValuePair<string, string> p in stored.String)
                s_Values[p.Key] = p.Value;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float f ? f : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        // Writes the values read or set since the start into the named file.
        public static void Save()
        {
            string path = EngineHost.PrefsPath;
            if (path == null || !s_Loaded)
                return;
            Stored stored = new Stored();
            foreach (KeyValuePair<string, object> p in s_Values)
            {
                if (p.Value is int i)
                    stored.Int[p.Key] = i;
                else if (p.Value is float f)
                    stored.Float[p.Key] = f;
                else
                    stored.String[p.Key] = (string)p.Value;
            }
            File.WriteAllText(path, JsonConvert.SerializeObject(stored, Formatting.Indented));
        }

        // A new start: forgets the values; the next use reads the named file again.
        internal static void Reset()
        {
            s_Values.Clear();
            s_Loaded = false;
        }
    }
}
