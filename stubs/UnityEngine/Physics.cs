// Stand-in for the Unity engine (UnityEngine): plain physics: colliders as boxes (rotation ignored),
// a CharacterController over flat ground at y = 0, and trigger enter/exit messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CollisionFlags { None = 0, Sides = 1, CollidedSides = 1, Below = 4 }

    public abstract class Collider : Component
    {
        [NonSerialized] internal int id = ++lastId;
        static int lastId;

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The collider's box in world space.</summary>
        internal abstract void WorldBox(out Vector3 center, out Vector3 extents);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void WorldBox(out Vector3 worldCenter, out Vector3 extents)
        {
            Vector3 scale = transform.lossyScale;
            worldCenter = transform.position + Vector3.Scale(scale, center);
            extents = Abs(Vector3.Scale(scale, size)) * 0.5f;
        }

        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    /// <summary>Kinematic or not, a body only makes its colliders take part in triggers here: no gravity.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float height { get; set; } = 2f;
        public float radius { get; set; } = 0.5f;
        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }

        float HalfHeight => Math.Max(height, 2 * radius) / 2;

        internal override void WorldBox(out Vector3 worldCenter, out Vector3 extents)
        {
            Vector3 scale = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.z));
            worldCenter = transform.position + Vector3.Scale(scale, center);
            extents = new Vector3(r, HalfHeight * Math.Abs(scale.y), r);
        }

        /// <summary>Moves by motion; the capsule's bottom stops at the ground (y = 0), which sets
        /// isGrounded and CollisionFlags.Below. There are no walls.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy) return CollisionFlags.None;
            Vector3 pos = transform.position + motion;
            float scaleY = Math.Abs(transform.lossyScale.y);
            float bottom = pos.y + (center.y - HalfHeight) * scaleY;
            collisionFlags = CollisionFlags.None;
            if (bottom < 1e-4f)
            {
                if (bottom < 0) pos.y -= bottom;
                collisionFlags = CollisionFlags.Below;
            }
            transform.position = pos;
            isGrounded = collisionFlags == CollisionFlags.Below;
            return collisionFlags;
        }
    }

    public static partial class Runner
    {
        internal static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<(Collider, Collider)> touching = new List<(Collider, Collider)>();

        sealed class Box
        {
            internal Collider collider;
            internal GameObject body;
            internal Vector3 min, max;
        }

        static bool Live(Collider c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.InScene;

        // The nearest object, up from the collider's own, carrying a CharacterController or Rigidbody.
        static GameObject Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<CharacterController>() != null || t.gameObject.GetComponent<Rigidbody>() != null)
                    return t.gameObject;
            return null;
        }

        /// <summary>After the frame's updates: pairs of live colliders, one at least a trigger, one at
        /// least with a body and not the same body, whose boxes start or stop overlapping get
        /// OnTriggerEnter/OnTriggerExit on each side's own object. A pair whose collider is no longer live
        /// is dropped without a message.</summary>
        static void StepTriggers()
        {
            var boxes = new List<Box>();
            foreach (Collider c in colliders)
            {
                if (!Live(c)) continue;
                c.WorldBox(out Vector3 center, out Vector3 extents);
                boxes.Add(new Box { collider = c, body = Body(c), min = center - extents, max = center + extents });
            }
            var now = new List<(Collider, Collider)>();
            foreach (Box a in boxes)
            {
                if (a.body == null) continue;
                foreach (Box b in boxes)
                {
                    if (a == b || (b.body != null && b.collider.id < a.collider.id)) continue;
                    if (!a.collider.isTrigger && !b.collider.isTrigger || a.body == b.body) continue;
                    if (a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z)
                        now.Add(a.collider.id < b.collider.id ? (a.collider, b.collider) : (b.collider, a.collider));
                }
            }
            var old = new HashSet<(Collider, Collider)>(touching);
            var current = new HashSet<(Collider, Collider)>(now);
            touching.Clear();
            touching.AddRange(now);
            foreach ((Collider a, Collider b) in old)
                if (!current.Contains((a, b)) && Live(a) && Live(b))
                {
                    SendTrigger(a, "OnTriggerExit", b);
                    SendTrigger(b, "OnTriggerExit", a);
                }
            foreach ((Collider a, Collider b) in now)
                if (!old.Contains((a, b)))
                {
                    SendTrigger(a, "OnTriggerEnter", b);
                    SendTrigger(b, "OnTriggerEnter", a);
                }
        }

        // As in Unity, disabled scripts get trigger messages too.
        static void SendTrigger(Collider self, string message, Collider other)
        {
            if (!Live(self)) return;
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed || !b.awoken) continue;
                var m = FindMethod(b.GetType(), message, 1);
                if (m != null) Call(b, m, new object[] { other });
                else if ((m = FindMethod(b.GetType(), message, 0)) != null) Call(b, m, null);
            }
        }
    }
}
