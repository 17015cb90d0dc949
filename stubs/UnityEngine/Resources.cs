// Stands in for the Unity 4 engine (UnityEngine.dll): Resources.Load from the Resources folder beside the game, and PlayerPrefs in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExts = { ".csv", ".txt", ".bytes", ".xml", ".json" };
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Assets come from loose files in a Resources folder under the program's base directory,
        /// whereas Unity loads them from assets packed into the build.
        /// </summary>
        public static string root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        // A text file (.csv, .txt, .bytes, ...) gives a TextAsset; any other file gives a blank asset of the type asked for,
        // or of the type its extension names (.mat Material, .png/.jpg Texture2D, .wav/.mp3/.ogg AudioClip); none gives null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            string file = null;
            foreach (string f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta") && !f.EndsWith(".cs")) { file = f; break; }
            if (file == null) return null;
            string key = file + "|" + systemTypeInstance.FullName;
            Object o;
            if (loaded.TryGetValue(key, out o) && o) return o;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Type t = systemTypeInstance;
            if (Array.IndexOf(textExts, ext) >= 0) t = typeof(TextAsset);
            else if (t == typeof(Object) || t == typeof(Texture))
                t = ext == ".mat" ? typeof(Material) : ext == ".wav" || ext == ".mp3" || ext == ".ogg" ? typeof(AudioClip)
                  : ext == ".png" || ext == ".jpg" || ext == ".tga" ? typeof(Texture2D) : ext == ".prefab" ? typeof(GameObject) : t;
            if (!systemTypeInstance.IsAssignableFrom(t)) return null;
            // Only text files give their real bytes; materials, audio, textures and prefabs come
            // back as blank objects (a 2x2 texture, an empty inactive GameObject), whereas Unity
            // returns the imported asset with its content.
            if (t == typeof(TextAsset)) o = new TextAsset { m_bytes = File.ReadAllBytes(file) };
            else if (t == typeof(Material)) o = new Material(Shader.Find("Diffuse"));
            else if (t == typeof(AudioClip)) o = new AudioClip();
            else if (t == typeof(Texture2D) || t == typeof(Texture)) o = new Texture2D(2, 2);
            else if (t == typeof(GameObject)) { GameObject go = new GameObject(name); go.SetActive(false); o = go; }
            else return null;
            o.name = name;
            loaded[key] = o;
            return o;
        }
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(root, path);
            List<Object> l = new List<Object>();
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir))
                {
                    if (f.EndsWith(".meta") || f.EndsWith(".cs")) continue;
                    Object o = Load(path + "/" + Path.GetFileNameWithoutExtension(f), type);
                    if (o != null) l.Add(o);
                }
            return l.ToArray();
        }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        /// <summary>
        /// Unloads nothing and reports done at once, whereas Unity frees unreferenced assets
        /// asynchronously.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_done = true }; }
        /// <summary>
        /// Empty body, whereas Unity unloads the given asset from memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
    }

    // Kept in a file (GAME_PREFS, default "PlayerPrefs.txt" in the working directory), written through on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        public static string path { get { return Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt"); } }

        // One line a key: type letter (i, f, s), tab, key, tab, value; tabs, newlines and backslashes escaped.
        internal static void Load()
        {
            prefs = new Dictionary<string, object>();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                if (p[0] == "i") prefs[key] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (p[0] == "f") prefs[key] = float.Parse(v, CultureInfo.InvariantCulture);
                else prefs[key] = v;
            }
        }
        static Dictionary<string, object> Prefs { get { if (prefs == null) Load(); return prefs; } }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Prefs)
            {
                string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every set rewrites the file at once, whereas Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Prefs[key] = value; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
    }
}
