// Stand-in for Unity's engine (UnityEngine): loads assets from data/Resources/; what is not shipped is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly HashSet<string> s_TextExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        static readonly HashSet<string> s_ImageExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".png", ".jpg", ".jpeg", ".tga", ".psd" };
        static readonly HashSet<string> s_AudioExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".wav", ".mp3", ".ogg" };
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        // The same path and type give the same object each time, as loaded assets do.
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.FullName;
            Object o;
            if (s_Loaded.TryGetValue(key, out o) && o)
                return o;
            // Unity's Resources.Load gives null for a path with no asset. Here a missing asset
            // requested as Object, Texture or AudioClip comes back as a made-up one, and only
            // other types give null.
            o = LoadFile(path, type) ?? MakeMissing(path, type);
            if (o)
                s_Loaded[key] = o;
            return o;
        }

        /// <summary>
        /// Does nothing and returns nothing, whereas Unity's version frees unreferenced assets and
        /// returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        // A shipped file: text gives a TextAsset, an image a Texture2D, a sound an AudioClip.
        static Object LoadFile(string path, Type type)
        {
            string file = FindFile(path);
            if (file == null)
                return null;
            string ext = Path.GetExtension(file);
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset = null;
            if (s_TextExtensions.Contains(ext))
                asset = new TextAsset(name, File.ReadAllBytes(file));
            else if (s_ImageExtensions.Contains(ext))
            {
                Texture2D tex = new Texture2D();
                tex.LoadImage(File.ReadAllBytes(file));
                asset = tex;
            }
            else if (s_AudioExtensions.Contains(ext))
                asset = new AudioClip();
            if (asset == null || !type.IsInstanceOfType(asset))
                return null;
            asset.name = name;
            return asset;
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(EngineHost.DataPath, "Resources", path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            string name = Path.GetFileName(full);
            if (!Directory.Exists(dir))
                return null;
            string found = null;
            foreach (string f in Directory.GetFiles(dir))
            {
                string n = Path.GetFileNameWithoutExtension(f);
                if (n == name)
                    return f;
                if (found == null && string.Equals(n, name, StringComparison.OrdinalIgnoreCase))
                    found = f;
            }
            return found;
        }

        // Not shipped: a prefab (when no type is given) is a placeholder, a texture or sound is blank.
        static Object MakeMissing(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(Object))
                return MakePlaceholderPrefab(name);
            Object blank = null;
            if (type == typeof(Texture))
                blank = new Texture2D();
            else if (type == typeof(AudioClip))
                blank = new AudioClip();
            if (blank != null)
                blank.name = name;
            return blank;
        }

        // A prefab asset: outside the scene, a placeholder.
        internal static GameObject MakePlaceholderPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.m_IsAsset = true;
            go.m_Placeholder = true;
            return go;
        }

        internal static void Reset()
        {
            s_Loaded.Clear();
        }
    }
}
