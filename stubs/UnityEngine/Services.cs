// Stand-in for Unity's engine services (UnityEngine): Time, Application, Screen, Input, Debug,
// PlayerPrefs kept in a file, Resources from files and host-registered assets, Physics2D's point
// raycast, Camera.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame advances time by a fixed sixtieth of a second times timeScale, unlike Unity,
        /// where deltaTime measures the real length of the last frame.
        /// </summary>
        public const float frameLength = 1f / 60f;
        public static float timeScale = 1f;
        public static float deltaTime { get { return frameLength * timeScale; } }
        public static float time { get; private set; }

        internal static void Step()
        {
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0;
            timeScale = 1f;
        }
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, English }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>From the process's culture: Chinese is ChineseSimplified, anything else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.ChineseSimplified : SystemLanguage.English; }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, settable fields, unlike Unity, whose read-only width and height report the actual
        /// display.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public enum KeyCode { None, Escape, Space, Return, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12 }

    /// <summary>The host sets the mouse and keys for the next frame; the scripts read them during it.</summary>
    public static class Input
    {
        static bool s_held, s_nextHeld, s_down, s_up;
        static readonly HashSet<KeyCode> s_nextKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }

        public static void SetMouse(bool held, Vector3 position)
        {
            s_nextHeld = held;
            mousePosition = position;
        }

        public static void PressKey(KeyCode key) { s_nextKeys.Add(key); }

        /// <summary>
        /// Only the left button (0) is ever reported, unlike Unity, which also tracks the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
        public static bool GetMouseButton(int button) { return button == 0 && s_held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
        public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }

        internal static void BeginFrame()
        {
            s_down = s_nextHeld && !s_held;
            s_up = !s_nextHeld && s_held;
            s_held = s_nextHeld;
            s_keys.UnionWith(s_nextKeys);
            s_nextKeys.Clear();
        }

        internal static void EndFrame()
        {
            s_keys.Clear();
            s_down = s_up = false;
        }

        internal static void Reset()
        {
            s_held = s_nextHeld = false;
            EndFrame();
            s_nextKeys.Clear();
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>Prints to standard output (errors marked) and keeps what it printed.</summary>
    public static class Debug
    {
        public static readonly List<string> History = new List<string>();

        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Write("ERROR: " + message); }
        public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args)); }
        /// <summary>
        /// Draws nothing, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        static void Write(string line)
        {
            History.Add(line);
            Console.WriteLine(line);
        }
    }

    /// <summary>Kept in a JSON file, so progress survives a restart; the path is settable.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static string s_path = "playerprefs.json";
        static Store s_store;

        public static string FilePath
        {
            get { return s_path; }
            set
            {
                s_path = value;
                s_store = null;
            }
        }

        static Store Data
        {
            get
            {
                if (s_store == null)
                {
                    s_store = File.Exists(s_path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(s_path)) : new Store();
                }
                return s_store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.Strings.TryGetValue(key, out string v) ? v : defaultValue; }
        /// <summary>
        /// Each set writes the whole file at once, unlike Unity, which writes to disk only on Save
        /// or on quitting.
        /// </summary>
        public static void SetInt(string key, int value) { Data.Ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Data.Strings[key] = value; Save(); }

        public static void DeleteAll()
        {
            s_store = new Store();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(s_path, JsonSerializer.Serialize(Data));
        }
    }

    public class TextAsset : Object
    {
        readonly string m_text;
        public TextAsset(string text) { m_text = text; }
        public string text { get { return m_text; } }
        public byte[] bytes { get { return Encoding.UTF8.GetBytes(m_text); } }
        public override string ToString() { return m_text; }
    }

    /// <summary>
    /// A TextAsset comes from the file at that path (any extension) under the output's Resources/;
    /// any other asset from those the host registered at that path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void Register(string path, Object asset) { s_assets[path] = asset; }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (s_assets.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) return asset;
            if (type != typeof(TextAsset) && type != typeof(Object)) return null;
            string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }

        /// <summary>
        /// Both unload calls do nothing, unlike Unity, which frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        public static void UnloadUnusedAssets() { }

        internal static void Reset() { s_assets.Clear(); }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera in the scene.</summary>
        public static Camera main
        {
            // Any enabled camera qualifies, unlike Unity, which returns only the first enabled
            // camera tagged MainCamera.
            get { return Engine.ActiveObjects().Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        /// <summary>The screen speaks in world units: x and y stay as they are.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x, position.y, 0); }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>A point test: the direction and distance are not used.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return new RaycastHit2D { collider = Engine.ColliderAt(origin, layerMask) };
        }
    }
}
