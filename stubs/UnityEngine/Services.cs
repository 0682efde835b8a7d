// Stand-in for Unity's static services: Time (simulated), Debug, Screen, Application, Input
// (fed by the host), PlayerPrefs (a real store in a file), Resources (files under the output's
// Resources folder), Physics (ray against box colliders), GUI (buttons the host clicks by name).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// These classes read and write Engine state. Time reads Engine's clocks, Debug adds errors to
    /// Engine.Errors, Input shifts host-pressed keys each frame, PlayerPrefs keeps strings tied to
    /// Engine.DataPath, and GUI.Button answers true once for Engine.GuiClick.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get { return Engine.inFixedUpdate ? Engine.FixedStep : Engine.FrameTime * Engine.timeScale; } }
        public static float time { get { return (float)Engine.time; } }
        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
        public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
    }

    public static class Debug
    {
        /// <summary>
        /// An environment variable silences Log here, a switch Unity does not have.
        /// </summary>
        public static bool Quiet = Environment.GetEnvironmentVariable("GAME_QUIET") != null;
        public static void Log(object message) { if (!Quiet) Console.WriteLine(message); }
        public static void LogError(object message)
        {
            Engine.Errors.Add(message?.ToString());
            Console.Error.WriteLine("Error: " + message);
        }
        public static void LogException(Exception e)
        {
            Engine.Errors.Add(e.ToString());
            Console.Error.WriteLine(e);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed here, unlike Unity, which reports the actual screen or window.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public enum RuntimePlatform { WindowsEditor, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        // The stand-in's own package name: never the game's.
        public static string identifier { get { return "org.standin.host"; } }
        public static string persistentDataPath { get { Directory.CreateDirectory(Engine.DataPath); return Engine.DataPath; } }
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static void Quit() { Engine.QuitRequested = true; Engine.Log("Application.Quit"); }
        /// <summary>
        /// Only a log line is written here, while Unity opens the address.
        /// </summary>
        public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }
    }

    public enum KeyCode { None, Escape, Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        public static Vector3 acceleration;
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static float GetAxis(string name) { return Axes.TryGetValue(name, out float v) ? v : 0; }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
        /// <summary>The host presses a key: down in the next frame, up in the frame after.</summary>
        public static void Press(KeyCode k) { down.Add(k); }
        internal static void EndFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
        }
        internal static void Reset() { acceleration = Vector3.zero; Axes.Clear(); down.Clear(); up.Clear(); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string File { get { return Path.Combine(Application.persistentDataPath, "unity-prefs.json"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != Engine.DataPath)
                {
                    loadedFrom = Engine.DataPath;
                    values = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
                }
                return values;
            }
        }
        internal static void Reload() { values = null; }
        /// <summary>
        /// Every set rewrites the whole file here, while Unity writes prefs on Save or at quit.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void Save() { System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values)); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        /// <summary>
        /// Values are kept as strings, so a key holding text or a non-integer float makes int.Parse
        /// throw, where Unity returns the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static void Clear() { cache.Clear(); }

        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            if (o is Sprite s && typeof(T) == typeof(Texture2D)) return s.texture as T;
            return o as T;
        }

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object found)) return found;
            string file = Path.Combine(Folder, path);
            Object o = null;
            if (System.IO.File.Exists(file + ".json"))
            {
                string typeName = Path.GetFileName(path);
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
                if (type != null) o = (Object)JsonSerializer.Deserialize(System.IO.File.ReadAllText(file + ".json"), type, options);
            }
            else if (System.IO.File.Exists(file + ".png"))
            {
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(System.IO.File.ReadAllBytes(file + ".png"));
                o = Sprite.Create(tex);
            }
            else if (System.IO.File.Exists(file + ".wav")) o = AudioClip.FromWav(System.IO.File.ReadAllBytes(file + ".wav"));
            if (o == null) return null;
            o.name = Path.GetFileName(path);
            if (o is Sprite sp) sp.texture.name = o.name;
            cache[path] = o;
            return o;
        }

        /// <summary>
        /// The operation is finished before it is returned, unlike Unity's, which completes later.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(null); op.Finish(); return op; }
    }

    public class Collider : Component
    {
        public Vector3 center, size = Vector3.one;
        public bool enabled = true;
    }
    public class BoxCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        /// <summary>Casts against the box colliders of active objects (boxes aligned with the world axes).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            float best = float.MaxValue;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled) continue;
                Vector3 half = Vector3.Scale(c.size, c.transform.lossyScale) / 2, mid = c.transform.TransformPoint(c.center);
                float near = 0, far = float.MaxValue;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
                    float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
                    float lo = (i == 0 ? mid.x - half.x : i == 1 ? mid.y - half.y : mid.z - half.z);
                    float hi = (i == 0 ? mid.x + half.x : i == 1 ? mid.y + half.y : mid.z + half.z);
                    if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                // A ray that starts inside a box hits it at distance 0 here, while Unity's Raycast
                // does not detect colliders that contain the origin.
                if (!miss && near < best) { best = near; hit = new RaycastHit { collider = c }; }
            }
            return hit.collider != null;
        }
    }

    public static class GUI
    {
        public static Color color = Color.white, backgroundColor = Color.white;
        // A texture button is named by its texture, or by where it stands when the texture has no name.
        public static bool Button(Rect r, Texture image) { return Button(r, image != null && image.name != "" ? image.name : "@" + r.x + "," + r.y); }
        public static bool Button(Rect r, string text)
        {
            Engine.GuiDrawn.Add("GUI button " + text);
            if (Engine.GuiClick == null || Engine.GuiClick != text) return false;
            Engine.GuiClick = null;
            Engine.GuiClicked = true;
            return true;
        }
        public static void Label(Rect r, string text) { Engine.GuiDrawn.Add("GUI label " + text); }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// These empty bodies draw nothing, while Unity draws them in the editor's scene view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawSphere(Vector3 c, float r) { }
        public static void DrawWireSphere(Vector3 c, float r) { }
    }
}
