// Stand-in for Unity's engine services: Time (a simulated clock), Debug, Application, PlayerPrefs
// (kept in one file), Input (key presses handed in by the host), LayerMask and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The fixed step of one frame.</summary>
        public static float deltaTime { get { return 1f / 30f; } }
        internal static double now;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Reads the game's Resources folder, which the build copies beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : TextAsset, new()
        {
            return new T { name = path, text = File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json")) };
        }
    }

    public enum SystemLanguage { English, Vietnamese }

    public static class Application
    {
        /// <summary>Vietnamese when the process's UI culture is "vi" (LANG=vi_VN.UTF-8), else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "vi" ? SystemLanguage.Vietnamese : SystemLanguage.English; }
        }
        public static string loadedLevelName { get { return Engine.sceneName; } }
        /// <summary>Sends OnApplicationQuit and saves; the host ends the program after the command.</summary>
        public static void Quit() { Engine.Quit(); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static void Press(KeyCode key) { pressed.Add(key); }
        internal static void BeginFrame() { down.UnionWith(pressed); pressed.Clear(); }
        internal static void EndFrame() { down.Clear(); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Character" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    /// <summary>Saved values in one JSON file; its path is the PLAYERPREFS_PATH environment variable, else
    /// playerprefs.json beside the program.</summary>
    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>(); public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>(); }
        static Store store;
        static string loadedFrom;

        static string Path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? System.IO.Path.Combine(AppContext.BaseDirectory, "playerprefs.json"); }
        }

        static Store Data
        {
            get
            {
                if (store == null || loadedFrom != Path)
                {
                    loadedFrom = Path;
                    store = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data.ints[key] = value; }
        public static void SetString(string key, string value) { Data.strings[key] = value; }
        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key); }
        public static void Save() { File.WriteAllText(Path, JsonSerializer.Serialize(Data)); }
    }
}
