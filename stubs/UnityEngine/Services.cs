// Stand-in for Unity's static services: Time, Debug, Application, Resources, PlayerPrefs, SystemInfo, Screen, Input, LayerMask.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Seconds of one frame before timeScale.</summary>
        public const float frameSeconds = 1f / 30f;
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get { return frameSeconds * timeScale; } }
        public static int frameCount { get; private set; }
        /// <summary>Unscaled: advances by one frame's seconds whatever timeScale is.</summary>
        public static float realtimeSinceStartup { get { return frameCount * frameSeconds; } }

        internal static void Advance()
        {
            time += deltaTime;
            frameCount++;
        }

        /// <summary>A fresh game runs at normal speed; the clock itself goes on, as the game's own clocks read it.</summary>
        internal static void Reset()
        {
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public sealed class AsyncOperation { public bool isDone { get { return true; } } }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>The host may set it to try the scripts' offline branches.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Takes effect at the end of the frame, as the level load does in Unity.</summary>
        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel " + name);
            Engine.pendingLevel = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return new AsyncOperation();
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers what the project's Resources folder would hold under that path (prefabs, art); a
        /// GameObject leaves the scene and becomes a template.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go) Engine.MakeTemplate(go);
            assets[path] = asset;
        }

        /// <summary>A registered asset, else src/Resources/&lt;path&gt;.xml or .txt (copied beside the assemblies) as a TextAsset.</summary>
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object o)) return o;
            foreach (string ext in new[] { ".xml", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return assets[path] = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }

        public static Object Load(string path, Type type)
        {
            Object o = Load(path);
            return type.IsInstanceOfType(o) ? o : null;
        }

        public static void UnloadUnusedAssets() { }

        /// <summary>Scene objects of that type, inactive ones too, in hierarchy order (registered assets are left out).</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject root in Engine.roots.ToArray())
                foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                {
                    if (type.IsInstanceOfType(t.gameObject)) list.Add(t.gameObject);
                    foreach (Component c in t.gameObject.components) if (type.IsInstanceOfType(c)) list.Add(c);
                }
            return list.ToArray();
        }
    }

    /// <summary>In memory, as a fresh install.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    public static class SystemInfo
    {
        /// <summary>The machine's name stands in for the device's id.</summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>Set by the host's typed taps: one touch is down while a tap is handled.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        /// <summary>Bottom-left origin, as in Unity.</summary>
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseUp;

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName)
        {
            int i = layers.IndexOf(layerName);
            if (i < 0 && layers.Count < 32) { layers.Add(layerName); i = layers.Count - 1; }
            return i;
        }
    }
}
