// Stand-in for the Unity engine: time, input, saved preferences, the application, the screen,
// quality and device settings, scene loading and the sign-in service's Social API.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        const double Frame = 1.0 / 60;
        static double scaledTotal;
        public static float timeScale = 1;
        public static int frameCount { get; private set; }
        public static float time { get { return (float)scaledTotal; } }
        public static float deltaTime { get { return (float)(Frame * timeScale); } }
        public static float unscaledDeltaTime { get { return (float)Frame; } }
        /// <summary>
        /// One fixed step lasts one frame here; Unity's fixed step defaults to 0.02 seconds,
        /// separate from the frame length.
        /// </summary>
        public static float fixedDeltaTime { get { return (float)Frame; } }
        internal static void Advance() { frameCount++; scaledTotal += Frame * timeScale; }
        internal static void Reset() { frameCount = 0; scaledTotal = 0; timeScale = 1; }
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>Input as the host sets it: keys, axes, the mouse and touches.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>(), frameAxes = new Dictionary<string, float>();
        static bool mouse;
        static Touch[] frameTouches = new Touch[0];

        public static bool GetKey(string name) { return held.Contains(name) || down.Contains(name); }
        public static bool GetKeyDown(string name) { return down.Contains(name); }
        public static float GetAxis(string name)
        {
            // An axis the host never set reads 0; Unity throws for an axis that its input settings
            // do not define.
            if (frameAxes.TryGetValue(name, out float v) || axes.TryGetValue(name, out v)) return v;
            return 0;
        }
        public static bool GetMouseButton(int button) { return button == 0 && mouse; }
        public static Touch[] touches { get { return frameTouches; } }

        // Host side.
        public static void PressKey(string name) { down.Add(name); }
        public static void HoldKey(string name, bool hold) { if (hold) held.Add(name); else held.Remove(name); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        /// <summary>A drag of the mouse (or one finger at the screen's centre) for the next frame.</summary>
        public static void Drag(float dx, float dy)
        {
            mouse = true;
            frameAxes["Mouse X"] = dx;
            frameAxes["Mouse Y"] = dy;
            frameTouches = new[] { new Touch { position = new Vector2(Screen.width / 2f, Screen.height / 2f), deltaPosition = new Vector2(dx, dy) } };
        }
        internal static void EndFrame() { down.Clear(); frameAxes.Clear(); mouse = false; frameTouches = new Touch[0]; }
        internal static void Reset() { EndFrame(); held.Clear(); axes.Clear(); }
    }

    /// <summary>Saved values, in memory, and in a file when the host names one.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            if (file == null) return;
            using StreamWriter w = new StreamWriter(file);
            foreach (var kv in values)
            {
                string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                w.WriteLine(kv.Value.GetType().Name + "\t" + kv.Key + "\t" + value);
            }
        }

        /// <summary>Host side: keep the values in this file (null: in memory only), loading what it holds.</summary>
        public static void UseFile(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t', 3);
                if (p.Length < 3) continue;
                values[p[1]] = p[0] == "Int32" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                    : p[0] == "Single" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
            }
        }
    }

    public enum SystemLanguage { Arabic, Chinese, Dutch, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Turkish, Unknown }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentCulture;
                while (!c.IsNeutralCulture && c.Parent != c && !Equals(c.Parent, CultureInfo.InvariantCulture)) c = c.Parent;
                return Enum.TryParse(c.EnglishName, out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Only prints the address; Unity opens it in the browser or in the handler for that
        /// address.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        public static string loadedLevelName { get { return Engine.SceneName; } }
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index) { Engine.pendingLoad = index; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class SystemInfo
    {
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        /// <summary>
        /// Always 0 here; Unity reports the graphics device's memory in megabytes.
        /// </summary>
        public static int graphicsMemorySize { get { return 0; } }
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static float fogEndDistance = 300;
        public static Material skybox;
        public static Color ambientEquatorColor, ambientGroundColor, ambientSkyColor;
    }

    /// <summary>A scene load in progress: progress climbs to 0.9 and holds until activation is allowed.</summary>
    public class AsyncOperation : YieldInstruction
    {
        readonly int scene;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation = true;
        internal AsyncOperation(int scene) { this.scene = scene; }
        internal void Tick()
        {
            if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.3f);
            else if (allowSceneActivation)
            {
                isDone = true;
                progress = 1;
                Engine.loads.Remove(this);
                Engine.pendingLoad = scene;
            }
        }
    }

    /// <summary>Stand-in for the Play Games sign-in service: the local user signs in, and reports are recorded and printed.</summary>
    public static class Social
    {
        public class LocalUser
        {
            public bool authenticated { get; internal set; }
            public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
        }

        public static readonly LocalUser localUser = new LocalUser();
        public static readonly List<string> Reported = new List<string>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Report("progress " + achievementID + " " + progress);
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Report("score " + board + " " + score);
            callback(true);
        }

        static void Report(string what) { Reported.Add(what); Console.WriteLine("Social " + what); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation(Engine.SceneIndex(sceneName));
            Engine.loads.Add(op);
            return op;
        }
    }
}
