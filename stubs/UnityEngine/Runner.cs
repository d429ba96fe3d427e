// Stand-in for the Unity engine (UnityEngine): Runner, the host's side of the engine (not a Unity
// class): the frame loop, script messages, Destroy, Instantiate, scenes, prefabs and resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Runner
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<MonoBehaviour> pendingWake = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingLoad;
        static AsyncOperation pendingOp;

        /// <summary>Greater than 0 while script code runs; 0 in the host's code.</summary>
        internal static int depth;

        /// <summary>Set by Application.Quit.</summary>
        public static bool Quit { get; set; }

        public static void RegisterScene(string name, Action setUp) => scenes[name] = setUp;

        /// <summary>What Resources.Load(path) returns; a GameObject is made a prefab.</summary>
        public static void RegisterResource(string path, Object asset)
        {
            if (asset is GameObject go) MakePrefab(go);
            resources[path] = asset;
        }

        /// <summary>Takes the hierarchy out of the scene: no messages, not found, kept over scene loads.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.transform.AttachTo(null);
            go.assetRoot = true;
            RefreshTree(go);
        }

        /// <summary>Loads a scene now, as the player does at boot.</summary>
        public static void LoadScene(string name)
        {
            if (RequestLoad(name) != null) DoLoad();
        }

        public static void RunSeconds(float seconds)
        {
            // Every frame has the same fixed length, unlike Unity, where deltaTime varies from
            // frame to frame. The count is rounded, so 1 s at 1/60 s runs 60 steps, and the loop
            // ends early once Quit is set.
            for (int i = (int)Math.Round(seconds / Time.FrameTime); i > 0 && !Quit; i--) Step();
        }

        /// <summary>One frame of 1/60 s: Start, Update, coroutines, Invokes, animations, LateUpdate,
        /// triggers, then the frame's Destroy calls and scene load.</summary>
        public static void Step()
        {
            if (pendingLoad != null) DoLoad();
            Wake();
            Time.NextFrame();
            Input.NextFrame();
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.enabledSent || b.started) continue;
                b.started = true;
                MethodInfo m = FindMethod(b.GetType(), "Start", 0);
                if (m != null && Call(b, m, null) is IEnumerator routine) StartCoroutine(b, routine, null);
            }
            // Only Update and LateUpdate go to the running scripts each frame; FixedUpdate is
            // never sent, unlike Unity, which calls it on its own fixed timestep.
            SendToRunning("Update");
            RunCoroutines();
            RunInvokes();
            foreach (Animation a in animations.ToArray())
                if (!a.destroyed && a.enabled && a.gameObject.activeInHierarchy && a.gameObject.InScene) a.Advance(Time.deltaTime);
            SendToRunning("LateUpdate");
            // Trigger enter and exit messages come once per frame, after LateUpdate, whereas Unity
            // sends them from its physics step, which runs before Update.
            StepTriggers();
            FlushDestroys();
            if (pendingLoad != null) DoLoad();
        }

        static void SendToRunning(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.enabledSent && b.started) Send(b, message);
        }

        /// <summary>For tests: destroys every object, forgets registrations, time and input, and
        /// re-reads PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            FlushDestroys();
            objects.Clear(); behaviours.Clear(); colliders.Clear(); animations.Clear();
            coroutines.Clear(); invokes.Clear(); touching.Clear(); pendingWake.Clear(); pendingDestroy.Clear();
            scenes.Clear(); resources.Clear(); Resources.texts.Clear();
            pendingLoad = null; pendingOp = null; Quit = false; depth = 0;
            Time.Reset(); Input.Reset(); Application.loadedLevelName = "";
            PlayerPrefs.Reload(); Random.Reseed();
        }

        // ---- scenes ----

        internal static AsyncOperation RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            pendingLoad = name;
            return pendingOp = new AsyncOperation();
        }

        // Destroys the scene's objects (not those kept with DontDestroyOnLoad, not prefabs) and runs
        // the scene's set-up; the objects it builds wake up when it returns.
        static void DoLoad()
        {
            string name = pendingLoad;
            AsyncOperation op = pendingOp;
            pendingLoad = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.assetRoot && !go.keepRoot) DestroyNow(go);
            FlushDestroys();
            Application.loadedLevelName = name;
            scenes[name]();
            Wake();
            // The whole load runs in this one call at the start of the next Step, so the operation
            // is done by the time that frame's scripts run; in Unity an asynchronous load can
            // spread over several frames.
            op.isDone = true;
        }

        // ---- lifecycle ----

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
            else if (c is Collider col) colliders.Add(col);
            else if (c is Animation a) animations.Add(a);
        }

        /// <summary>A component added by a script wakes at once; one added by the host waits for Wake,
        /// as scene objects wake after the scene file has set their fields.</summary>
        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (depth == 0) { b.deferred = true; pendingWake.Add(b); }
            else Refresh(b);
        }

        /// <summary>Sends Awake and OnEnable to the scripts the host has built since the last call
        /// (Step, LoadScene and SendMessage from the host call it).</summary>
        public static void Wake()
        {
            if (pendingWake.Count == 0) return;
            MonoBehaviour[] list = pendingWake.ToArray();
            pendingWake.Clear();
            foreach (MonoBehaviour b in list) b.deferred = false;
            foreach (MonoBehaviour b in list) Refresh(b);
        }

        /// <summary>Brings a script's messages in line with its state: Awake once when first active,
        /// OnEnable/OnDisable when it starts or stops running; coroutines stop when the object is inactive.</summary>
        internal static void Refresh(MonoBehaviour b)
        {
            if (b.destroyed || b.deferred) return;
            GameObject go = b.gameObject;
            if (!go.activeInHierarchy) StopCoroutines(b);
            if (!b.awoken && go.activeInHierarchy && go.InScene)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            bool running = b.awoken && !b.destroyed && b.enabled && go.activeInHierarchy && go.InScene;
            if (running && !b.enabledSent)
            {
                b.enabledSent = true;
                Send(b, "OnEnable");
            }
            else if (!running && b.enabledSent)
            {
                b.enabledSent = false;
                Send(b, "OnDisable");
            }
        }

        internal static void RefreshTree(GameObject root)
        {
            foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>(true)) Refresh(b);
        }

        // ---- messages ----

        /// <summary>The instance method of that name and parameter count, any visibility, from the
        /// script's class up to its base classes.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters);
            methods[(type, name, parameters)] = found;
            return found;
        }

        static void Send(MonoBehaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message, 0);
            if (m != null) Call(b, m, null);
        }

        /// <summary>Calls script code; an exception is printed and the frame goes on, as Unity logs it.</summary>
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            depth++;
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
            finally { depth--; }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj)
        {
            if (obj != null && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            animations.RemoveAll(a => a.destroyed);
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                Component[] all = go.GetComponentsInChildren<Component>(true);
                foreach (Component c in all) EndComponent(c);
                go.transform.AttachTo(null);
                foreach (Component c in all) { c.destroyed = true; c.gameObject.destroyed = true; }
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                EndComponent(c);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void EndComponent(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (b.enabledSent) { b.enabledSent = false; Send(b, "OnDisable"); }
            if (b.awoken) Send(b, "OnDestroy");
            StopCoroutines(b);
            invokes.RemoveAll(i => ReferenceEquals(i.owner, b));
        }

        // ---- Instantiate ----

        static readonly Assembly standIns = typeof(Object).Assembly;
        static readonly Type[] baseTypes = { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        /// <summary>A copy of the whole hierarchy; references into it point into the copy, others are kept.</summary>
        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // An object that is neither a GameObject nor a component is copied member by
                // member, so arrays, lists and other reference fields are shared with the
                // original, whereas Unity's Instantiate copies its serialized data.
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = CloneObject(src, null, map, pairs);
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, map, 0);
                if (from is Behaviour fb) ((Behaviour)to).enabledValue = fb.enabledValue;
            }
            root.name = src.name + "(Clone)";
            root.transform.localPosition = src.transform.position;
            root.transform.localRotation = src.transform.rotation;
            foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>(true)) Added(b);
            return map[original];
        }

        static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            dst.activeSelfValue = src.activeSelfValue;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            dst.transform.AttachTo(parent);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)NewInstance(c.GetType());
                dst.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in src.transform.children) CloneObject(child.gameObject, dst.transform, map, pairs);
            return dst;
        }

        static object NewInstance(Type t) =>
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        // Copies what Unity serializes: public or [SerializeField] fields of the game's types; every
        // field of the stand-ins' own types, as their state stands for the real ones' serialized data.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int level)
        {
            for (Type t = from.GetType(); !baseTypes.Contains(t) && t != typeof(Transform); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f, t.Assembly == standIns))
                        f.SetValue(to, CopyValue(f.GetValue(from), map, level));
        }

        static bool Serialized(FieldInfo f, bool standIn) =>
            !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
            && (standIn || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly))
            && SerializableType(f.FieldType, standIn);

        static bool SerializableType(Type t, bool standIn)
        {
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType(), standIn);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0], standIn);
            if (t.IsAbstract || t.IsInterface) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == standIns || (standIn && t.IsValueType);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int level)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                    Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map, level), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map, level));
                    return newList;
            }
            if (value.GetType().IsValueType) return value;
            if (level > 8) return null; // Unity's serializer also stops at a depth
            object copy = NewInstance(value.GetType());
            CopyFields(value, copy, map, level + 1);
            return copy;
        }
    }
}
