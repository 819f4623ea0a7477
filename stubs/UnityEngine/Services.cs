// Stand-in for the Unity engine's API: Debug (to Engine.Log), PlayerPrefs (kept in a file) and Resources
// (registered prefabs, files under Engine.ResourcesFolder, else blank placeholders).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string prefix, object message) { if (Engine.Log != null) Engine.Log(prefix + (message == null ? "Null" : message.ToString())); }
        public static void Log(object message) { Write("", message); }
        /// <summary>
        /// The context is ignored here and in the two overloads below; Unity's console uses it to
        /// highlight the object the message came from.
        /// </summary>
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
    }

    // One entry a line: key TAB type TAB value (i, f or s), with \\ \t \n \r escaped. Loaded lazily, written on every change.
    public static class PlayerPrefs
    {
        public static string FilePath = "PlayerPrefs.txt";
        static Dictionary<string, KeyValuePair<char, string>> data;
        static string loadedFrom;

        static Dictionary<string, KeyValuePair<char, string>> Data
        {
            get
            {
                if (data != null && loadedFrom == FilePath) return data;
                data = new Dictionary<string, KeyValuePair<char, string>>();
                loadedFrom = FilePath;
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var p = line.Split('\t');
                        if (p.Length == 3 && p[1].Length == 1) data[Unescape(p[0])] = new KeyValuePair<char, string>(p[1][0], Unescape(p[2]));
                    }
                return data;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
                b.Append(c);
            }
            return b.ToString();
        }

        static string Get(string key, char type) { KeyValuePair<char, string> v; return Data.TryGetValue(key, out v) && v.Key == type ? v.Value : null; }
        /// <summary>
        /// Each set rewrites the whole file at once here; Unity keeps changes in memory and writes
        /// them on Save or when the application quits.
        /// </summary>
        static void Set(string key, char type, string value) { Data[key] = new KeyValuePair<char, string>(type, value); Save(); }

        public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f) { var v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save()
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(FilePath, Data.Select(e => Escape(e.Key) + "\t" + e.Value.Key + "\t" + Escape(e.Value.Value)));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static void Clear() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance == typeof(Object) ? null : systemTypeInstance;
            GameObject prefab;
            if ((type == null || type == typeof(GameObject)) && Engine.prefabs.TryGetValue(path, out prefab) && prefab) return prefab;
            string key = path + "|" + type;
            Object found;
            if (cache.TryGetValue(key, out found) && found) return found;
            // A path that matches no prefab or file still gives a new blank object here, cached
            // under path and type, where Unity's Resources.Load returns null.
            string file = type == null || type == typeof(TextAsset) ? FindFile(path) : null;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (file != null) found = new TextAsset(File.ReadAllBytes(file));
            else if (type == null)
                // An untyped load under a "Material" folder is a material in the game's Resources; else a blank GameObject.
                found = path.StartsWith("Material/") || path.StartsWith("Materials/") ? new Material() : (Object)Engine.BuildPrefab(() => new GameObject(name));
            else if (type == typeof(GameObject)) found = Engine.BuildPrefab(() => new GameObject(name));
            else found = (Object)Activator.CreateInstance(type, true);
            found.name = name;
            return cache[key] = found;
        }

        static string FindFile(string path)
        {
            if (string.IsNullOrEmpty(Engine.ResourcesFolder)) return null;
            var full = Path.Combine(Engine.ResourcesFolder, path);
            if (File.Exists(full)) return full;
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").Where(f => !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
        }
    }
}
