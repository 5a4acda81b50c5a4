// Stand-in for the Unity engine (outside program): Application, SceneManager, Time, Debug, Resources,
// Input and PlayerPrefs, as the host steps them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum KeyCode { Escape, F1, F2 }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                // Unlike Unity's per-platform user folder, the path here comes from the GAME_DATA
                // environment variable or a data folder under the working directory, and the
                // folder is created on each read.
                var dir = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>
        /// This is always LinuxPlayer here, whatever the machine; Unity reports the platform that
        /// is actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int loadedLevel { get { return Engine.ActiveSceneIndex; } }
        public static string loadedLevelName { get { return Engine.SceneName(Engine.ActiveSceneIndex); } }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoad(index); }
        public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
        /// <summary>
        /// This only logs the address; Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }
        public static void Quit() { Engine.Quit(); }
    }

    public static class Time
    {
        public static float time { get; private set; }
        static float mDeltaTime;
        internal static bool inFixedStep;
        /// <summary>The frame's game time; inside FixedUpdate, fixedDeltaTime.</summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : mDeltaTime; } private set { mDeltaTime = value; } }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get; private set; }

        internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f; timeScale = 1f; fixedDeltaTime = 0.02f; }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// This is always true in this stub; Unity gives true only in development builds and in the
        /// editor.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
        public static void LogException(Exception e) { Engine.Log("Exception: " + e); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.Asset(path); }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        /// <summary>The host presses a key: it is down for this frame and up at the next.</summary>
        public static void Press(KeyCode key) { down.Add(key); }
        internal static void Reset() { down.Clear(); up.Clear(); }
        internal static void EndFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
        }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        internal static void Load()
        {
            values = File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, object>()
                : new Dictionary<string, object>();
        }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(values)); }

        public static void SetInt(string key, int value) { values[key] = (long)value; }
        public static void SetFloat(string key, float value) { values[key] = (double)value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is long l ? (int)l : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return values.TryGetValue(key, out v) && v is double d ? (float)d : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get { return Engine.SceneName(buildIndex); } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.ActiveSceneIndex }; }
        public static void LoadScene(int index) { Engine.RequestLoad(index); }
        public static void LoadScene(string name) { Engine.RequestLoad(Index(name)); }
        public static AsyncOperation LoadSceneAsync(int index) { return Engine.RequestLoad(index); }
        public static AsyncOperation LoadSceneAsync(string name) { return Engine.RequestLoad(Index(name)); }
        static int Index(string name)
        {
            int i = Engine.SceneIndex(name);
            if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return i;
        }
    }
}
