// Stand-in for the Unity engine (UnityEngine): Object (names, Unity's null semantics, Destroy,
// Instantiate, FindObjectOfType, DontDestroyOnLoad) and the script attributes.
using System;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null and tests false.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        /// <summary>Destroys the object at the end of the frame (OnDisable, then OnDestroy).</summary>
        public static void Destroy(Object obj) => Runner.QueueDestroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity keeps whole root objects: the stand-in keeps the root of the object given.
            if (go != null) go.transform.root.gameObject.keepRoot = true;
        }

        /// <summary>A copy of the object; for a GameObject or component, of its whole hierarchy.</summary>
        public static Object Instantiate(Object original) => Runner.Clone(original);

        /// <summary>The first object of the type on an active scene object (not prefabs).</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Runner.objects)
            {
                if (!go.InScene || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        /// <summary>Every object of the type on active scene objects, in creation order.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new System.Collections.Generic.List<Object>();
            foreach (GameObject go in Runner.objects)
            {
                if (!go.InScene || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;
        public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
