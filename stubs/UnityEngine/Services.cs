// Stand-in for the Unity engine's static services: Time, Input (set by the host), PlayerPrefs
// (kept in memory), Debug (a line on standard output), Resources (a blank placeholder asset of the
// asked type: there is no art), Application (the Unity editor on Windows; LoadLevel is handed to the
// host's frame driver) and Physics (rays against the collider boxes). Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time, timeSinceLevelLoad;
        public static float timeScale = 1f;
    }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Ended }
    public enum RuntimePlatform { WindowsEditor, Android }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly List<Touch> touches = new List<Touch>();
        static readonly bool[] held = new bool[3], wasHeld = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), wasKeys = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return held[button] && !wasHeld[button]; }
        public static bool GetMouseButtonUp(int button) { return !held[button] && wasHeld[button]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !wasKeys.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>For the host: presses or releases a button or a key.</summary>
        public static void SetMouseButton(int button, bool down) { held[button] = down; }
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) keys.Add(key);
            else keys.Remove(key);
        }

        internal static void EndFrame()
        {
            Array.Copy(held, wasHeld, held.Length);
            wasKeys.Clear();
            wasKeys.UnionWith(keys);
        }
    }

    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Both draw methods do nothing in this stub, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 direction) { }
    }

    public static class Resources
    {
        public static Object Load(string path, Type type)
        {
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = path;
            return asset;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static string loadedLevelName = "";
        public static void LoadLevel(string sceneName) { Engine.RequestedScene = sceneName; }
        public static void LoadLevel(int index) { LoadLevel(Engine.BuildScenes[index]); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance);
            hit = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray.origin, ray.direction, float.PositiveInfinity); }

        /// <summary>Nearest first.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Ray ray = new Ray(origin, direction);
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Engine.Colliders())
            {
                float d = c.Hit(ray);
                if (d >= 0 && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    /// <summary>
    /// This has no members here, unlike Unity's Random, which offers Range, value and more.
    /// </summary>
    public static class Random { }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// This has no members here, unlike Unity's SceneManager, which loads scenes and reports the
    /// active one.
    /// </summary>
    public static class SceneManager { }
}
