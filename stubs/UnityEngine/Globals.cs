// Stand-in for the Unity engine: Time, Debug, Application, Screen, PlayerPrefs, QualitySettings, RenderSettings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// deltaTime is the raw frame step whatever timeScale is. In Unity, deltaTime is scaled by
        /// timeScale, so a timeScale of 0 makes it 0.
        /// </summary>
        internal static void Advance(float dt) { deltaTime = dt; }
        internal static void Reset() { deltaTime = 0; timeScale = 1; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogException(Exception e) { Engine.LogException(e); }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static void LoadLevel(int index) { Engine.RequestLevel(index); }
        public static void Quit() { Engine.quit = true; }
        /// <summary>
        /// The body is empty here, while in Unity's web player the call ran the script in the page
        /// holding the player.
        /// </summary>
        public static void ExternalEval(string script) { }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; set; }
        public static bool showCursor { get; set; } = true;
        public static bool lockCursor { get; set; }
        public static Resolution[] resolutions { get; } = new[] {
            new Resolution { width = 800, height = 600, refreshRate = 60 },
            new Resolution { width = 1024, height = 768, refreshRate = 60 },
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        /// <summary>
        /// refreshRate is dropped here, while Unity applies it.
        /// </summary>
        public static void SetResolution(int w, int h, bool full, int refreshRate) { SetResolution(w, h, full); }
        internal static void Reset() { SetResolution(1024, 768, false); }
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
        public static int masterTextureLimit { get; set; }
        public static int vSyncCount { get; set; } = 1;
        internal static void Reset() { antiAliasing = 0; masterTextureLimit = 0; vSyncCount = 1; }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1);
    }

    // kept in a file, one "key<TAB>value" line each, so a profile survives a restart
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values;

        public static string path
        {
            get { return file ?? Environment.GetEnvironmentVariable("ZB_PREFS") ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zumbiblocks", "prefs.txt"); }
            set { file = value; values = null; }
        }

        static Dictionary<string, string> All()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            return values;
        }

        static void Set(string key, string value)
        {
            All()[key] = value;
            string dir = System.IO.Path.GetDirectoryName(path);
            if (dir != "") Directory.CreateDirectory(dir);
            List<string> lines = new List<string>();
            // Every Set rewrites the whole file at once, and newlines in values become spaces, so
            // a multi-line string reads back as one line. Unity keeps newlines and writes to disk
            // on Save or at quit.
            foreach (var kv in values) lines.Add(kv.Key + "\t" + kv.Value.Replace("\n", " "));
            File.WriteAllLines(path, lines);
        }

        static string Get(string key)
        {
            string v;
            return All().TryGetValue(key, out v) ? v : null;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue) { int v; return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { float v; return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
    }
}
