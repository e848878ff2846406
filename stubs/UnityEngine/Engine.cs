// Stand-in for the Unity engine's player loop: scene objects, the life-cycle messages (Awake, OnEnable,
// Start, Update, OnDisable, OnApplicationQuit, OnApplicationPause, OnTriggerEnter2D), coroutines on a
// simulated clock, prefab cloning and scene loading. Frame, LoadScene's registry (Scenes), Prefab,
// PressKey and Quit are the hooks a host program drives it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Scene builders by scene name: the host fills it, LoadScene calls it.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Exceptions thrown by the scripts' messages, as Unity's console would list them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        internal static string sceneName = "";
        /// <summary>Set once the game has quit (Application.Quit or the host's quit).</summary>
        public static bool HasQuit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static bool loading;
        static string pendingScene;
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The live objects of the loaded scene, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

        internal static void Add(GameObject go) { objects.Add(go); }

        /// <summary>Takes a built object out of the scene: it becomes an asset to Instantiate, as a prefab is.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in Tree(go)) objects.Remove(t.gameObject);
            return go;
        }

        internal static Component Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            c.name = go.name;
            go.components.Add(c);
            c.Attached();
            if (c is Behaviour b && objects.Contains(go)) Refresh(b);
            return c;
        }

        static IEnumerable<Transform> Tree(GameObject go)
        {
            yield return go.transform;
            foreach (var child in go.transform.children.ToList())
                foreach (var t in Tree(child.gameObject)) yield return t;
        }

        internal static void RefreshTree(GameObject go)
        {
            if (!objects.Contains(go)) return;
            foreach (var t in Tree(go))
                foreach (var c in t.gameObject.components.ToList())
                    if (c is Behaviour b) Refresh(b);
        }

        /// <summary>Delivers Awake, OnEnable and OnDisable as the behaviour's object and flag now require.</summary>
        internal static void Refresh(Behaviour b)
        {
            if (loading || b.destroyed) return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
            bool should = active && b.enabled;
            if (should && !b.live) { b.live = true; Send(b, "OnEnable"); }
            else if (!should && b.live) { b.live = false; Send(b, "OnDisable"); }
            // Unity stops an object's coroutines when the object is deactivated.
            if (!b.gameObject.activeInHierarchy && b is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string message)
        {
            if (methods.TryGetValue((type, message), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == message);
            return methods[(type, message)] = m;
        }

        /// <summary>Calls a message method by name, private ones too; an exception is logged, not thrown.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour mb)) return;
            var m = Find(c.GetType(), message);
            if (m == null) return;
            try
            {
                var result = m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Log(e.InnerException); }
        }

        internal static void Log(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- coroutines ----
        internal static void Step(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Log(e); co.done = true; break; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.resumeTime = Time.now + w.seconds - 1e-6; co.resumeFrame = Time.frameCount + 1; return;
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case Coroutine other: co.waitFor = other; co.resumeFrame = Time.frameCount + 1; return;
                    default: co.resumeTime = 0; co.resumeFrame = Time.frameCount + 1; return;
                }
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed) continue;
                if (Time.frameCount < co.resumeFrame || Time.now < co.resumeTime) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                co.waitFor = null;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        // ---- the frame ----
        /// <summary>One frame of the fixed step: Start where due, Update, coroutines, trigger messages.</summary>
        public static void Frame()
        {
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
            Time.frameCount++;
            Time.now += Time.deltaTime;
            Input.BeginFrame();
            var all = Behaviours().ToList();
            foreach (var b in all) if (b.live && !b.started && !b.destroyed) { b.started = true; Send(b, "Start"); }
            foreach (var b in all) if (b.live && b.started && !b.destroyed) Send(b, "Update");
            RunCoroutines();
            // Trigger messages come after Update and the coroutines of the same frame; in Unity,
            // physics and its trigger messages run in the fixed step before Update.
            Triggers();
            Input.EndFrame();
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        static IEnumerable<Behaviour> Behaviours()
        {
            foreach (var go in objects.ToList())
                foreach (var c in go.components.ToList())
                    if (c is Behaviour b) yield return b;
        }

        // ---- physics ----
        static void Triggers()
        {
            var cols = Behaviours().OfType<Collider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            // A pair that stops overlapping is only forgotten here, so it can enter again later;
            // no OnTriggerStay2D or OnTriggerExit2D is ever sent, though Unity sends both.
            touching.RemoveWhere(p => !cols.Contains(p.Item1) || !cols.Contains(p.Item2) || !p.Item1.Overlaps(p.Item2));
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    // Two overlapping non-trigger colliders get no message at all here, where
                    // Unity would send OnCollisionEnter2D.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    var ba = a.Body(); if (ba != null && ba == b.Body()) continue;
                    if (!a.Overlaps(b) || !touching.Add((a, b))) continue;
                    // An object deactivated by an earlier message of this frame gets no more messages.
                    if (a.gameObject.activeInHierarchy) foreach (var c in a.gameObject.components.ToList()) Send(c, "OnTriggerEnter2D", b);
                    if (b.gameObject.activeInHierarchy) foreach (var c in b.gameObject.components.ToList()) Send(c, "OnTriggerEnter2D", a);
                }
        }

        // ---- scenes ----
        /// <summary>Builds a scene through its registered builder, then wakes its active objects.</summary>
        public static void LoadScene(string name)
        {
            if (!Scenes.TryGetValue(name, out var build)) throw new ArgumentException("no scene named " + name);
            pendingScene = null;
            // Objects of the old scene are only marked destroyed: unlike Unity, no OnDisable or
            // OnDestroy reaches them, and none outlives the load as Unity's DontDestroyOnLoad
            // objects do.
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            sceneName = name;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var b in Behaviours().ToList()) Refresh(b);
        }

        /// <summary>The game's SceneManager.LoadScene: the scene changes at the end of the frame, as in Unity.</summary>
        internal static void RequestScene(string name) { pendingScene = name; }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        /// <summary>Sends OnApplicationQuit to the scene and writes PlayerPrefs, as the player does on exit.</summary>
        public static void Quit()
        {
            foreach (var b in Behaviours().ToList()) Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
            HasQuit = true;
        }

        // ---- Instantiate ----
        internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map = null)
        {
            map = map ?? new Dictionary<Object, Object>();
            var copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            RefreshTree(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go; nc.name = go.name;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>Copies what Unity serializes (public fields and [SerializeField] ones), re-pointing
        /// references into the copied hierarchy at the copies.</summary>
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var c) ? c : o;
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is Array arr && arr.GetType().GetElementType().IsSubclassOf(typeof(Object)))
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // Any other value, such as an array of plain values or an instance of a serializable
            // class, is returned as is, so clone and original share it; Unity's Instantiate gives
            // the clone its own copy.
            return value;
        }
    }
}
