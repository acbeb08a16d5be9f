// Stand-in for the Unity engine's static services (Time, Input, Application, Debug, PlayerPrefs,
// Screen, SystemInfo, LayerMask, Event, GUI, Gizmos): written from what the scripts call, not
// Unity's code. Host (Host.cs) drives them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float seconds)
        {
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
            realtimeSinceStartup += seconds;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        /// <summary>A virtual button held by the host (such as "Jump").</summary>
        public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pending);
            pending.Clear();
        }

        internal static void EndFrame() { down.Clear(); }

        internal static void Reset()
        {
            pending.Clear();
            down.Clear();
            buttons.Clear();
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.RequestLevel(name); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Host.Log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>
        /// Writes an ordinary log line with an "Error: " prefix, where Unity logs the message at
        /// error severity.
        /// </summary>
        public static void LogError(object message) { Log("Error: " + message); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// A settable value that starts at 720, where Unity's Screen.height is read-only and
        /// reports the real window height in pixels.
        /// </summary>
        public static int height { get; set; } = 720;
    }

    public static class SystemInfo
    {
        /// <summary>Set by the host to stand for a weaker device.</summary>
        public static int graphicsShaderLevel { get; set; } = 50;
    }

    public static class LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        /// <summary>
        /// Knows only the built-in names of layers 0 to 5 and gives -1 for any other, where Unity
        /// also resolves names given to user layers.
        /// </summary>
        public static int NameToLayer(string layerName) { return Array.IndexOf(builtIn, layerName); }
    }

    public enum EventType { MouseDown, MouseUp, MouseDrag, ScrollWheel, Repaint, Layout }

    public class Event
    {
        public EventType type;
        public Vector2 delta;
        /// <summary>Host side: the GUI control a click lands on.</summary>
        internal string label;
        /// <summary>
        /// Starts as a Repaint event and stays non-null, where Unity's Event.current is null
        /// outside OnGUI.
        /// </summary>
        public static Event current { get; internal set; } = new Event { type = EventType.Repaint };
    }

    public static class GUI
    {
        /// <summary>Flips when the current event is a click on this toggle's label.</summary>
        public static bool Toggle(Rect position, bool value, string text)
        {
            Event e = Event.current;
            return e != null && e.type == EventType.MouseDown && e.label == text ? !value : value;
        }
    }

    /// <summary>Draws nothing: each shape is logged.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawSphere(Vector3 center, float radius)
        {
            Debug.Log("Gizmos.DrawSphere " + center + " radius " + radius + " " + color);
        }
    }
}
