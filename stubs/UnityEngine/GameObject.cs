// Stand-in for the Unity engine (UnityEngine): GameObject, Component and Behaviour: active state,
// components, look-ups, SendMessage and the Unity 4 shortcuts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true, assetRoot, keepRoot;
        readonly Transform trans;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform();
            Attach(trans);
            Runner.objects.Add(this);
        }

        public Transform transform => trans;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is stored here, whereas Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted here, whereas Unity throws for a tag that is not defined in the
        /// project. CompareTag below also only compares the strings, without that check.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string tag) => this.tag == tag;

        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (trans.parent == null || trans.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Runner.RefreshTree(this);
        }

        /// <summary>In the scene: alive and not part of a prefab (Runner.MakePrefab).</summary>
        internal bool InScene => !destroyed && !trans.root.gameObject.assetRoot;

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Runner.Register(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in r.types)
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            Runner.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>This object and its children, depth first; only active objects unless includeInactive.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(trans, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components)
                if (c is T x) list.Add(x);
            foreach (Transform child in t.children) Collect(child, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = trans; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>An active scene object by name, or by path "A/B" ("/A/B" from a root).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in Runner.objects)
            {
                if (go.name != parts[0] || !go.InScene || !go.activeInHierarchy) continue;
                if (name.StartsWith("/") && go.trans.parent != null) continue;
                if (parts.Length == 1) return go;
                Transform t = go.trans.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        static readonly object noValue = new object();

        public void SendMessage(string methodName) => Send(methodName, noValue);
        public void SendMessage(string methodName, object value) => Send(methodName, value);

        /// <summary>Calls the method, any visibility, on every script of this object (disabled ones too).</summary>
        void Send(string methodName, object value)
        {
            if (!activeInHierarchy) return; // as Unity, no messages to inactive objects
            if (Runner.depth == 0) Runner.Wake();
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                MethodInfo m = null;
                if (value != noValue)
                {
                    m = Runner.FindMethod(b.GetType(), methodName, 1);
                    if (m != null && value != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) m = null;
                }
                object[] args = m != null ? new[] { value } : null;
                m = m ?? Runner.FindMethod(b.GetType(), methodName, 0);
                if (m == null) continue;
                received = true;
                Runner.Call(b, m, args);
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public Animation animation => GetComponent<Animation>();
        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string tag) => go.CompareTag(tag);

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);

        public Animation animation => go.animation;
        public Collider collider => go.collider;
        public Renderer renderer => go.renderer;
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        /// <summary>Scripts get OnEnable/OnDisable when this changes on an active object.</summary>
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour b) Runner.Refresh(b);
            }
        }
    }
}
