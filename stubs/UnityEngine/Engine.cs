// Stand-in for the Unity engine's player loop, for the host (the example and the tests): it sends
// the messages Unity sends (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, mouse,
// trigger and collision messages), runs coroutines, steps frames and swaps scenes that
// Application.LoadLevel asks for. Not the real engine: there is no renderer and no physics engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>The host's scenes: a builder for each name, and the names in build-index order.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<string> BuildScenes = new List<string>();
        public static string RequestedScene;
        public static bool QuitRequested;

        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static int loading;
        static readonly HashSet<long> contacts = new HashSet<long>();
        static Collider mouseTarget;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Runs build as a scene load: Awake and OnEnable come once every object is there.</summary>
        public static void Load(Action build)
        {
            loading++;
            try { build(); }
            finally { loading--; }
            if (loading > 0) return;
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Wake(c);
        }

        /// <summary>Clears the scene and builds the named one from Scenes.</summary>
        public static void LoadScene(string sceneName)
        {
            Clear();
            Application.loadedLevelName = sceneName;
            Load(Scenes[sceneName]);
        }

        /// <summary>Destroys every object, sending OnDisable and OnDestroy.</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            pendingDestroy.Clear();
            contacts.Clear();
            mouseTarget = null;
            RequestedScene = null;
            Time.timeSinceLevelLoad = 0;
        }

        /// <summary>Steps one frame of the given length (scaled by Time.timeScale).</summary>
        public static void Step(float seconds)
        {
            if (QuitRequested) return;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (Component c in Live())
                if (c is MonoBehaviour && c.enabledCalled && !c.started && Live(c))
                {
                    c.started = true;
                    Send(c, "Start", null);
                }
            Contacts();
            MouseEvents();
            Broadcast("Update");
            foreach (Component c in Live())
                if (c is MonoBehaviour m && m.enabledCalled)
                    foreach (Coroutine co in m.coroutines.ToArray())
                        if (Time.time >= co.resumeAt && !Advance(co)) m.coroutines.Remove(co);
            Broadcast("LateUpdate");
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            Input.EndFrame();
            if (QuitRequested) Broadcast("OnApplicationQuit");
            else if (RequestedScene != null) LoadScene(RequestedScene);
        }

        static List<Component> Live()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) list.AddRange(go.components);
            return list;
        }

        static bool Live(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled); }

        static void Broadcast(string message)
        {
            foreach (Component c in Live())
                if (c is MonoBehaviour && c.started && Live(c)) Send(c, message, null);
        }

        /// <summary>Calls the most derived method of that name, public or not; prints what it throws.</summary>
        internal static bool Send(Component c, string message, object arg)
        {
            if (!(c is MonoBehaviour)) return false;
            MethodInfo m = Method(c.GetType(), message);
            if (m == null) return false;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            methods[(type, name)] = found;
            return found;
        }

        static void Report(Exception e)
        {
            MethodBase at = e.TargetSite;
            Console.WriteLine(e.GetType().Name + ": " + e.Message + (at == null ? "" : " at " + at.DeclaringType?.Name + "." + at.Name));
        }

        internal static bool Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            co.resumeAt = Time.time + (wait == null ? 0.0001f : wait.seconds);
            return true;
        }

        internal static void Wake(Component c)
        {
            if (loading > 0 || c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake", null);
            }
            if (!c.enabledCalled && (!(c is Behaviour b) || b.enabled) && c.gameObject.activeInHierarchy)
            {
                c.enabledCalled = true;
                Send(c, "OnEnable", null);
            }
        }

        internal static void Disable(Component c)
        {
            if (!c.enabledCalled) return;
            c.enabledCalled = false;
            if (c is MonoBehaviour m) m.coroutines.Clear();
            Send(c, "OnDisable", null);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, wasActive);
            foreach (Component c in go.components.ToArray())
                if (now) Wake(c);
                else Disable(c);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                Disable(c);
                if (c.awoken) Send(c, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Subtree(go, tree);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray()) Disable(c);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c.awoken) Send(c, "OnDestroy", null);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
                objects.Remove(g);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        static void Subtree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children) Subtree(child.gameObject, tree);
        }

        /// <summary>Enabled colliders of active objects, as boxes in world space.</summary>
        internal static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Component c in Live())
                if (c is Collider col && col.enabled) list.Add(col);
            return list;
        }

        static void Contacts()
        {
            List<Collider> all = Colliders();
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    long key = Math.Min(a.id, b.id) * 1000000L + Math.Max(a.id, b.id);
                    now.Add(key);
                    if (contacts.Contains(key)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Overlapping colliders get enter messages here even when neither object has a
                    // Rigidbody, unlike Unity, which needs one on at least one side.
                    SendAll(a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : (object)new Collision { collider = b });
                    SendAll(b.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : (object)new Collision { collider = a });
                }
            foreach (long key in contacts)
                if (!now.Contains(key))
                    foreach (Collider c in all)
                        if (key / 1000000L == c.id || key % 1000000L == c.id) SendAll(c.gameObject, "OnTriggerExit", null);
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void SendAll(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (Live(c)) Send(c, message, arg);
        }

        static void MouseEvents()
        {
            if (Input.GetMouseButtonDown(0))
            {
                mouseTarget = null;
                foreach (Component c in Live())
                    if (c is Camera cam && cam.enabled && mouseTarget == null
                        && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                        mouseTarget = hit.collider;
                if (mouseTarget != null) SendAll(mouseTarget.gameObject, "OnMouseDown", null);
            }
            else if (Input.GetMouseButton(0) && mouseTarget) SendAll(mouseTarget.gameObject, "OnMouseDrag", null);
            // No OnMouseUp or OnMouseUpAsButton is sent on release here, unlike Unity, which sends
            // them to the pressed collider.
            if (!Input.GetMouseButton(0)) mouseTarget = null;
        }
    }
}
