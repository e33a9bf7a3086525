// Stand-in for the Unity engine, not the engine itself: time, scenes, application, resources,
// PlayerPrefs (one text file), the console log and the pointer, as the host in example/ sets them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>A frame is 1/60 s of real time.</summary>
        public static float deltaTime => timeScale / 60f;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum SystemLanguage { English, Russian, Unknown }

    public static class Application
    {
        public static int loadedLevel => Engine.scene;
        public static string loadedLevelName => Engine.scenes[Engine.scene].name;
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        public static SystemLanguage systemLanguage =>
            Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown;

        public static void Quit()
        {
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) b.Send("OnApplicationQuit");
            PlayerPrefs.Save();
            Engine.quit = true;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string name) => prefabs.TryGetValue(name, out var p) ? p : null;

        /// <summary>For the host: takes the object out of the scene and serves it as a prefab.</summary>
        public static void Register(string name, GameObject prefab)
        {
            Engine.roots.Remove(prefab);
            prefabs[name] = prefab;
        }
    }

    /// <summary>The values live in one text file, "key=value" a line, read at first use and written by Save.</summary>
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, int> values;

        internal static void Open(string file)
        {
            path = file;
            values = null;
        }

        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static void SetInt(string key, int value) => Values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Input
    {
        /// <summary>The pointer's screen position, set by the host.</summary>
        public static Vector3 mousePosition;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Engine.scenes.Count;
        public static void LoadScene(string name) => LoadScene(Engine.scenes.ToList().FindIndex(s => s.name == name));
        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(int index) => Engine.pendingScene = index;
    }
}
