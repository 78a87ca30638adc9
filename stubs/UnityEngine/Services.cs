// Stand-in for the Unity engine's services (Application, Time, Input, Resources, PlayerPrefs, Debug,
// Screen, SystemInfo): only what the game's scripts call. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum SystemLanguage { English, Russian, Ukrainian, Indonesian, Portuguese, Turkish, Spanish, Polish, German, French, Unknown }

    public enum KeyCode { A, Escape, LeftArrow, RightArrow }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.RequestScene(name);
        public static void Quit() => Engine.quitRequested = true;

        /// <summary>The language of the process's culture (LANG); Unknown where the culture names none that the enum has.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentCulture;
                while (!c.Parent.Equals(CultureInfo.InvariantCulture) && !c.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
                return Enum.TryParse(c.EnglishName, out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds, unlike Unity, where it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1080, unlike Unity, which reports the current screen or window width.
        /// </summary>
        public static int width => 1080;
    }

    public static class SystemInfo
    {
        /// <summary>The machine's memory in MB; a test may set another.</summary>
        public static int systemMemorySize { get; set; } = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    }

    /// <summary>Keys and the touch are pressed by the host for one frame.</summary>
    public static class Input
    {
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool touched;
        public static Vector3 mousePosition { get; private set; }

        public static void Press(KeyCode key) => keys.Add(key);

        public static void Touch(Vector3 at)
        {
            touched = true;
            mousePosition = at;
        }

        internal static void Clear()
        {
            keys.Clear();
            touched = false;
        }

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => touched && button == 0;
    }

    /// <summary>Files under Resources beside the program, and the host's prefabs.</summary>
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => (Object)Engine.Prefab(path) ?? Load<TextAsset>(path);

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject)) return Engine.Prefab(path) as T;
            if (typeof(Component).IsAssignableFrom(typeof(T))) return Engine.Prefab(path)?.GetComponent<T>();
            string dir = Path.Combine(root, Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : Asset<T>(file);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, path);
            return Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f).Select(Asset<T>).ToArray() : new T[0];
        }

        static T Asset<T>(string file) where T : Object
        {
            if (!assets.TryGetValue(file + typeof(T), out Object a))
            {
                a = assets[file + typeof(T)] = (T)Activator.CreateInstance(typeof(T));
                a.name = Path.GetFileNameWithoutExtension(file);
                if (a is TextAsset t) t.text = File.ReadAllText(file);
            }
            return (T)a;
        }

        /// <summary>Every object of the loaded scenes, inactive ones too.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            Engine.Live().SelectMany(g => new Object[] { g }.Concat(g.components)).OfType<T>().ToArray();

        /// <summary>
        /// Frees nothing here, unlike Unity, which unloads unreferenced assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    /// <summary>Kept in a file beside the running program.</summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> ints;

        static Dictionary<string, int> Ints => ints ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Ints.TryGetValue(key, out int v) ? v : 0;
        public static bool HasKey(string key) => Ints.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Ints[key] = value;
            // Writes the file on every set, whereas Unity keeps changes in memory until Save or
            // quit.
            Save();
        }

        public static void Save() => File.WriteAllLines(file, Ints.Select(p => p.Key + "\t" + p.Value));

        public static void DeleteAll()
        {
            Ints.Clear();
            Save();
        }
    }
}
