// Stand-in for UnityEngine's runtime services: Time, Application, PlayerPrefs, Input, Touch, TouchPhase, KeyCode, Screen, Debug, GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime * Engine.timeScale; } }
        public static float time { get { return (float)Engine.time; } }
        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
        public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
    }

    public static class Application
    {
        internal static string dataPath = ".";
        public static string loadedLevelName { get; internal set; }
        public static string persistentDataPath { get { return dataPath; } }

        /// <summary>Loads at the end of the frame; an unknown name logs an error and changes nothing.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
    }

    /// <summary>Saved at once to prefs.json in the data folder, so a later run sees them.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> values = new Dictionary<string, string[]>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

        internal static void Load()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string[]>();
        }

        static void Set(string key, string type, string value)
        {
            values[key] = new[] { type, value };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        static string Get(string key, string type)
        {
            string[] v;
            return values.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, "int", value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R")); }
        public static void SetString(string key, string value) { Set(key, "string", value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key) { string v = Get(key, "float"); return v == null ? 0 : float.Parse(v); }
        public static string GetString(string key) { return Get(key, "string") ?? ""; }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static void DeleteAll()
        {
            values.Clear();
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { F1 }

    /// <summary>The host drives the mouse and keys; no touches come in on this player.</summary>
    public static class Input
    {
        internal static Vector3 next, position;
        internal static bool nextHeld, held, down, up;
        internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        static readonly Touch[] noTouches = new Touch[0];

        internal static void Reset()
        {
            next = position = Vector3.zero;
            nextHeld = held = down = up = false;
            nextKeys.Clear();
            keys.Clear();
        }

        internal static void Advance()
        {
            down = nextHeld && !held;
            up = !nextHeld && held;
            held = nextHeld;
            position = next;
            keys = nextKeys;
            nextKeys = new HashSet<KeyCode>();
        }

        public static Vector3 mousePosition { get { return position; } }
        /// <summary>
        /// Only button 0 is tracked here, so buttons 1 and 2 always read false, unlike Unity, which
        /// also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return noTouches; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, unlike Unity, where these follow the current window or screen
        /// resolution.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class GUI
    {
        /// <summary>True on the frame a press starts inside the rect; GUI rects count y from the top.</summary>
        public static bool Button(Rect position, string text)
        {
            // Unity's GUI.Button also draws the button and reports a click when the press is
            // released over it; this one draws nothing and fires on the press.
            return Input.down && position.Contains(new Vector2(Input.position.x, Screen.height - Input.position.y));
        }
    }
}
