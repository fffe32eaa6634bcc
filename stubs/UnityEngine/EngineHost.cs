// Stand-in for the Unity engine: the host (scene and prefab tables, frames, keys, paths), the player loop, object life, Instantiate's copy and the placeholders for missing content.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Routine
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string name;
        internal Coroutine handle = new Coroutine();
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float due;
        internal int frame;
        internal bool stopped;
    }

    public static class EngineHost
    {
        internal static string Env(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;

        public static string ResourcesPath = Env("UNITY_RESOURCES", Path.Combine(AppContext.BaseDirectory, "Resources"));
        public static string WebRedirect = Env("UNITY_WWW_REDIRECT", "http://127.0.0.1");
        static string prefsPath = Env("UNITY_PLAYERPREFS", Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        public static string PlayerPrefsPath { get => prefsPath; set { prefsPath = value; PlayerPrefs.prefs = null; } }
        public static float FrameStep = 0.02f;
        public static string ActiveScene { get; private set; }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        static readonly List<(string name, AsyncOperation operation)> loads = new List<(string, AsyncOperation)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static float fixedTime;

        internal static bool building, buildingAsset;
        internal static List<GameObject> made = new List<GameObject>();
        internal static List<Component> built = new List<Component>();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterPrefab(string path, Action<GameObject> build) => prefabs[path] = build;
        public static void PressKey(KeyCode key) => pressed.Add(key);
        // The live objects, in the order they were made.
        public static IReadOnlyList<GameObject> Objects => objects;
        public static bool PointerHeld { get; set; }
        // Where the pointer is, in screen pixels.
        public static Vector2 PointerPosition { get; set; }
        public static bool QuitRequested { get; private set; }

        // The player going to the background and back: the scripts get OnApplicationFocus and OnApplicationPause.
        public static void Pause(bool paused)
        {
            Broadcast(paused ? "OnApplicationFocus" : "OnApplicationPause", false);
            Broadcast(paused ? "OnApplicationPause" : "OnApplicationFocus", true);
        }

        internal static void Quit()
        {
            Broadcast("OnApplicationQuit");
            QuitRequested = true;
        }

        static void Broadcast(string message, params object[] args)
        {
            foreach (var b in behaviours.ToArray()) if (b is MonoBehaviour m && m.live) Send(m, message, args);
        }

        // Objects built from the tables count as placeholders; the start clears this on objects whose children are real content.
        public static void SetPlaceholder(GameObject gameObject, bool placeholder) => gameObject.placeholder = placeholder;

        /// <summary>
        /// The old scene's unkept roots are removed and the new scene is built within this call,
        /// while Unity's SceneManager.LoadScene takes effect in the next frame. A name missing from
        /// the table gives an empty scene here, where Unity logs an error and keeps the current
        /// scene.
        /// </summary>
        public static void LoadScene(string name)
        {
            foreach (var g in objects.ToArray()) if (g.transform.parent == null && !g.keep) Kill(g);
            ActiveScene = name;
            if (!scenes.TryGetValue(name, out var build)) { Debug.Log("Scene '" + name + "' is not in the scene table: loaded an empty scene"); return; }
            var list = Build(build, false);
            var set = new HashSet<GameObject>(list);
            foreach (var g in list)
                if (!g.destroyed && g.activeInHierarchy && (g.transform.parent == null || !set.Contains(g.transform.parent.gameObject))) Wake(g);
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            // Progress reads 0.9 at once, and the whole load finishes at the start of the next
            // Frame, with none of Unity's gradual progress.
            var operation = new AsyncOperation { progressValue = 0.9f };
            loads.Add((name, operation));
            return operation;
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameStep;
            Time.unscaledTime += FrameStep;
            Time.delta = FrameStep * Time.timeScale;
            Time.time += Time.delta;
            foreach (var (name, operation) in loads.ToArray())
            {
                loads.RemoveAt(0);
                LoadScene(name);
                operation.done = true;
            }
            Starts();
            // The player has the focus from its first frame.
            if (Time.frameCount == 1) Broadcast("OnApplicationFocus", true);
            Time.inFixed = true;
            // Unity limits this catch-up through Time.maximumDeltaTime, but this loop runs as many
            // FixedUpdate steps as the scaled frame time holds, e.g. five for a 0.1 FrameStep at
            // the 0.02 default.
            for (fixedTime += Time.delta; Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime - 1e-6f; fixedTime -= Time.fixedDeltaTime) Each("FixedUpdate");
            Time.inFixed = false;
            keys.UnionWith(pressed);
            pressed.Clear();
            Starts();
            Each("Update");
            foreach (var i in invokes.ToArray())
                if (Time.time >= i.due)
                {
                    invokes.Remove(i);
                    if (i.owner) Send(i.owner, i.method);
                }
            Resume(false);
            foreach (var b in behaviours.ToArray()) if (b is Animator a && a.live) a.Advance(a.unscaledTime ? Time.unscaledDeltaTime : Time.delta);
            Each("LateUpdate");
            Resume(true);
            foreach (var d in destroys.ToArray())
                if (Time.time >= d.due)
                {
                    destroys.Remove(d);
                    Kill(d.target);
                }
            keys.Clear();
        }

        public static void Run(float seconds)
        {
            for (float end = Time.unscaledTime + seconds - FrameStep / 2; Time.unscaledTime < end;) Frame();
        }

        public static void Reset()
        {
            foreach (var g in objects.ToArray()) if (g.transform.parent == null) Kill(g);
            foreach (var g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            loads.Clear();
            keys.Clear();
            pressed.Clear();
            PointerHeld = false;
            PointerPosition = Vector2.zero;
            assets.Clear();
            Time.time = Time.unscaledTime = Time.unscaledDeltaTime = Time.delta = fixedTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            Screen.SetResolution(1280, 720, true);
            PlayerPrefs.prefs = null;
            ActiveScene = null;
            QuitRequested = false;
        }

        static List<GameObject> Build(Action build, bool asset)
        {
            var state = (building, buildingAsset, made, built);
            (building, buildingAsset, made, built) = (true, asset, new List<GameObject>(), new List<Component>());
            try
            {
                build();
                foreach (var c in built.ToArray()) Fill(c, c.GetType(), c, 0);
                return made;
            }
            finally { (building, buildingAsset, made, built) = state; }
        }

        internal static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var asset)) return asset;
            string name = Path.GetFileName(path);
            if (prefabs.TryGetValue(path, out var build))
            {
                GameObject root = null;
                Build(() => build(root = new GameObject(name)), true);
                return assets[path] = root;
            }
            var directory = Path.Combine(ResourcesPath, Path.GetDirectoryName(path));
            if (Directory.Exists(directory))
                foreach (var file in Directory.GetFiles(directory, name + ".*"))
                    if (Path.GetFileNameWithoutExtension(file) == name) return new TextAsset { name = name, content = File.ReadAllText(file) };
            // A path found in neither the prefab table nor the folder gives a placeholder object,
            // stored for later calls, where Unity's Resources.Load returns null. Any file of that
            // name, whatever its extension, comes back as a TextAsset.
            return assets[path] = new GameObject(name, true) { placeholder = true };
        }

        // Life of objects: Awake and OnEnable when a component comes alive on an active object, OnDisable and OnDestroy.
        internal static void Changed(GameObject g, bool was)
        {
            if (g.asset || building || g.destroyed) return;
            bool now = g.activeInHierarchy;
            if (now && !was) Wake(g);
            else if (was && !now) Sleep(g);
        }

        internal static void Wake(GameObject g)
        {
            foreach (var c in g.components.ToArray())
            {
                if (!g.activeInHierarchy) return;
                if (c is Behaviour b) Live(b);
            }
            foreach (var t in g.transform.children.ToArray()) if (t.gameObject.active && g.activeInHierarchy) Wake(t.gameObject);
        }

        internal static void Live(Behaviour b)
        {
            if (b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.live || !b.enabled || b.destroyed || !b.gameObject.activeInHierarchy) return;
            b.live = true;
            if (b is Animator a) a.Restart();
            Send(b, "OnEnable");
        }

        internal static void Off(Behaviour b)
        {
            if (!b.live) return;
            b.live = false;
            Send(b, "OnDisable");
        }

        static void Sleep(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                if (c is Behaviour b)
                {
                    Off(b);
                    if (b is MonoBehaviour m) m.StopAllCoroutines();
                }
            foreach (var t in g.transform.children.ToArray()) if (t.gameObject.active) Sleep(t.gameObject);
        }

        static void Kill(Object o)
        {
            var owner = (o as Component)?.gameObject ?? o as GameObject;
            // Transforms and prefab assets are skipped without a message, while Unity refuses both
            // with a logged error.
            if (!o || o is Transform || owner != null && owner.asset) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Sleep(g);
                g.transform.parentTransform?.children.Remove(g.transform);
                End(g);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b) Off(b);
                End(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void End(GameObject g)
        {
            foreach (var c in g.components.ToArray()) End(c);
            foreach (var t in g.transform.children.ToArray()) End(t.gameObject);
            g.destroyed = true;
            objects.Remove(g);
        }

        static void End(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.awoken) Send(b, "OnDestroy");
                behaviours.Remove(b);
                if (b is MonoBehaviour m) m.StopAllCoroutines();
            }
            c.destroyed = true;
        }

        static void Starts()
        {
            foreach (var b in behaviours.ToArray())
                if (b is MonoBehaviour m && m.live && !m.started)
                {
                    m.started = true;
                    if (Send(m, "Start") is IEnumerator e) m.StartCoroutine(e);
                }
        }

        static void Each(string message)
        {
            foreach (var b in behaviours.ToArray()) if (b is MonoBehaviour m && m.live && m.started) Send(m, message);
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Messages are found by name and parameters on the script's class and its bases, public or not.
        internal static object Send(Object target, string message, params object[] args)
        {
            if (!(target is MonoBehaviour)) return null;
            var type = target.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                var parameters = Array.ConvertAll(args, a => a.GetType());
                for (var t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
                messages[(type, message)] = method;
            }
            try { return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogError(e); return null; }
        }

        // Coroutines.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (owner.gameObject.asset || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, root = routine, name = name };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        internal static void Stop(Predicate<Routine> match)
        {
            foreach (var r in routines.ToArray())
                if (match(r))
                {
                    r.stopped = true;
                    routines.Remove(r);
                }
        }

        static void Step(Routine r)
        {
            try
            {
                while (!r.stopped && r.stack.Count > 0)
                {
                    var e = r.stack.Peek();
                    if (!e.MoveNext()) { r.stack.Pop(); continue; }
                    if (e.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                    r.wait = e.Current;
                    r.frame = Time.frameCount;
                    if (r.wait is WaitForSeconds w) r.due = Time.time + w.seconds;
                    if (!r.stopped) return;
                }
                r.handle.done = r.stack.Count == 0;
            }
            catch (Exception e) { Debug.LogError(e); }
            routines.Remove(r);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var r in routines.ToArray())
            {
                if (r.stopped || (r.wait is WaitForEndOfFrame) != endOfFrame) continue;
                bool ready = r.wait switch
                {
                    WaitForEndOfFrame _ => true,
                    WaitForSeconds _ => Time.time >= r.due && r.frame < Time.frameCount,
                    Coroutine c => c.done,
                    AsyncOperation a => a.isDone,
                    WWW w => w.isDone,
                    _ => r.frame < Time.frameCount
                };
                if (ready) Step(r);
            }
        }

        // Instantiate: a copy of the object, its children and its components with their serialized values, references inside the copy remapped.
        internal static Object Clone(Object original, Action<Transform> place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = (original as Component)?.gameObject ?? original as GameObject;
            if (source == null)
            {
                var copy = original.Copy();
                copy.name += "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = Copy(source, null, map);
            root.name += "(Clone)";
            foreach (var pair in map) if (pair.Key is Component c) CopyFields(c, pair.Value, map, 0);
            place?.Invoke(root.transform);
            if (!building && root.active) Wake(root);
            return map[original];
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name, false) { active = g.active, tag = g.tag, layer = g.layer, placeholder = g.placeholder };
            if (g.transform is RectTransform) copy.UseRect();
            map[g] = copy;
            map[g.transform] = copy.transform;
            foreach (var c in g.components)
                if (!(c is Transform))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(n);
                    map[c] = n;
                }
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            foreach (var t in g.transform.children) Copy(t.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return array;
                case IList l:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(CopyValue(e, map, depth));
                    return list;
            }
            if (v.GetType().IsValueType) return v;
            // Nested plain objects past depth 7 become null in the copy, while Unity's serializer
            // goes down ten levels.
            if (depth >= 7) return null;
            var copy = Activator.CreateInstance(v.GetType());
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        // Serialized fields: every stored field of a stand-in type; public or [SerializeField] ones of a game type, as the engine's serializer keeps them.
        static readonly Dictionary<Type, List<FieldInfo>> fieldLists = new Dictionary<Type, List<FieldInfo>>();

        static List<FieldInfo> Fields(Type type)
        {
            if (fieldLists.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (Stub(t) || f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serial(f.FieldType)) list.Add(f);
            return fieldLists[type] = list;
        }

        static Type Item(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        static bool Serial(Type t) => Item(t) is Type i ? Item(i) == null && Serial(i) : t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Plain(t);

        static bool Plain(Type t) => t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
            && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;

        static readonly string[] stubAssemblies = { "UnityEngine", "UnityEngine.UI", "DOTween", "SDK" };

        internal static bool Stub(Type t) => Array.IndexOf(stubAssemblies, t.Assembly.GetName().Name) >= 0;

        internal static bool Addable(Type t) => Stub(t) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !typeof(Transform).IsAssignableFrom(t);

        // Fills the unassigned serialized fields of a game script built from the tables, as the engine leaves missing content.
        static void Fill(object target, Type type, Component owner, int depth)
        {
            foreach (var f in Fields(type))
            {
                if (Stub(f.DeclaringType)) continue;
                var v = f.GetValue(target);
                if (v == null) f.SetValue(target, v = Blank(f.FieldType, f.Name, owner, depth));
                if (Item(f.FieldType) is Type i && Plain(i))
                {
                    foreach (var e in (IList)v) if (e != null && depth < 7) Fill(e, e.GetType(), owner, depth + 1);
                }
                else if (v != null && Plain(f.FieldType) && depth < 7) Fill(v, v.GetType(), owner, depth + 1);
            }
        }

        static object Blank(Type t, string name, Component owner, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (Item(t) != null) return Activator.CreateInstance(t);
            // Unassigned GameObject, Transform, RectTransform and engine component fields get a
            // new placeholder child named after the field, while Unity leaves such references
            // null.
            if (t == typeof(GameObject)) return Child(owner.gameObject, name);
            if (t == typeof(Transform)) return Child(owner.gameObject, name).transform;
            if (t == typeof(RectTransform) || Addable(t)) return Child(owner.gameObject, name).AddComponent(t);
            // An engine asset type gets a new empty instance named after the field, again where
            // Unity would leave null.
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (!Stub(t) || t.IsAbstract || t == typeof(Object) || typeof(Component).IsAssignableFrom(t)) return null;
                var asset = (Object)Activator.CreateInstance(t, true);
                asset.name = name;
                return asset;
            }
            return Plain(t) && depth < 7 ? Activator.CreateInstance(t) : null;
        }

        internal static GameObject Child(GameObject parent, string name)
        {
            var g = new GameObject(name, parent.asset) { placeholder = true };
            if (parent.transform is RectTransform) g.UseRect();
            g.transform.SetParent(parent.transform, false);
            return g;
        }
    }
}
