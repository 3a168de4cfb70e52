// A stand-in for Unity's engine (not Unity's code): input, screen, time, physics, assets, saved
// preferences and the application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape, LeftArrow, RightArrow }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>What the fingers, mouse and keys do in this frame, set by the host before each frame.</summary>
    public static class Input
    {
        /// <summary>(host) This frame's touches, mouse and keys.</summary>
        public static Touch[] touches = new Touch[0];
        public static bool mouseDown;
        public static Vector3 mousePosition { get; set; }
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        /// <summary>Keys are pressed by the host for one frame, so held and down are the same here.</summary>
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get { return 480; } }
        public static int height { get { return 800; } }
        public static int sleepTimeout { get; set; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.frameTime; } }
        public static float timeSinceLevelLoad { get { return Engine.time - Engine.levelStart; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log " + message); }
    }

    public enum SystemLanguage { English, Russian }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.pendingScene = name; }

        public static void Quit()
        {
            Engine.Print("quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url) { Engine.Print("url " + url); }

        /// <summary>PERSISTENT_DATA_PATH when set, else the game's folder under the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "mahjong");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>From the process's culture (LANG=ru_RU.UTF-8 gives Russian).</summary>
        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English; }
        }
    }

    /// <summary>Kept in a file under persistentDataPath, so they last from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (file != loadedFrom)
                {
                    loadedFrom = file;
                    values = File.Exists(file)
                        ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return HasKey(key) ? int.Parse(values[key]) : 0; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static float GetFloat(string key) { return HasKey(key) ? float.Parse(values[key], CultureInfo.InvariantCulture) : 0; }
        public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>(host) An asset made in the editor (a prefab, a texture), under its path.</summary>
        public static void Register(string path, Object asset) { assets[path] = asset; }

        /// <summary>A registered asset, else the text file path.txt under Resources beside the game, else null.</summary>
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider of an active object that the ray crosses.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Engine.Live().SelectMany(g => g.components).OfType<Collider>().ToList())
            {
                if (c.enabled && !c.destroyed && c.Hit(ray, out float d) && d < hit.distance)
                    hit = new RaycastHit { collider = c, distance = d };
            }
            return hit.collider != null;
        }
    }
}
