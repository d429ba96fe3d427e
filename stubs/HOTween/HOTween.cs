// Stand-in for HOTween (Holoville): a small tween engine that moves properties and fields, found by
// name, over time; the tweens advance every frame from a hidden object.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween
{
    public enum LoopType
    {
        /// <summary>Each loop runs from the start to the end.</summary>
        Restart,
        /// <summary>Loops run forth and back.</summary>
        Yoyo,
    }

    public enum UpdateType
    {
        /// <summary>Advances with the game's scaled time.</summary>
        Update,
        /// <summary>Advances with real time, also while Time.timeScale is 0.</summary>
        TimeScaleIndependentUpdate,
    }

    /// <summary>What a tween moves and how; each setter returns the parms for chaining.</summary>
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType easeType = EaseType.EaseOutQuad;
        internal float overshootOrAmplitude;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal UpdateType updateType = Holoville.HOTween.UpdateType.Update;
        internal TweenDelegate.TweenCallback onComplete, onUpdate;

        /// <summary>Tweens the property or field of that name (float, int, Vector2, Vector3, Quaternion or Color) to value.</summary>
        public TweenParms Prop(string propName, object endVal)
        {
            props.Add(new KeyValuePair<string, object>(propName, endVal));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            return Ease(easeType, 0);
        }

        /// <summary>With the overshoot of Back eases or the amplitude of Elastic ones.</summary>
        public TweenParms Ease(EaseType easeType, float overshootOrAmplitude)
        {
            this.easeType = easeType;
            this.overshootOrAmplitude = overshootOrAmplitude;
            return this;
        }

        public TweenParms Delay(float delay)
        {
            this.delay = delay;
            return this;
        }

        /// <summary>Runs loops times (-1: forever).</summary>
        public TweenParms Loops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public TweenParms UpdateType(UpdateType updateType)
        {
            this.updateType = updateType;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback function)
        {
            onComplete = function;
            return this;
        }

        public TweenParms OnUpdate(TweenDelegate.TweenCallback function)
        {
            onUpdate = function;
            return this;
        }
    }

    /// <summary>A running tween of one target.</summary>
    public class Tweener
    {
        internal enum Kind { To, From, Shake }

        /// <summary>One property or field: its setter, type and values as float components.</summary>
        private class PropTween
        {
            public Func<object> get;
            public Action<object> set;
            public Type type;
            public float[] given, start, end;
        }

        internal readonly object target;
        internal bool killed;
        private readonly float duration, shakeAmplitude, shakePeriod;
        private readonly TweenParms parms;
        private readonly Kind kind;
        private readonly List<PropTween> props = new List<PropTween>();
        private double elapsed;
        private bool started;

        internal Tweener(object target, float duration, TweenParms parms, Kind kind, float shakeAmplitude, float shakePeriod)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
            this.kind = kind;
            this.shakeAmplitude = shakeAmplitude;
            this.shakePeriod = shakePeriod;
            foreach (KeyValuePair<string, object> prop in parms.props)
            {
                PropTween p = Find(target, prop.Key);
                if (p == null)
                {
                    Debug.LogWarning("HOTween: " + target.GetType().Name + " has no property or field " + prop.Key);
                    continue;
                }
                p.given = ToFloats(prop.Value);
                props.Add(p);
                // From: starts at the given value at once and goes back to the current one.
                if (this.kind == Kind.From)
                {
                    p.start = p.given;
                    p.end = ToFloats(p.get());
                    p.set(FromFloats(p.type, p.start));
                }
            }
        }

        internal bool IsUpdatedInRealTime { get { return parms.updateType == Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate; } }

        /// <summary>Advances by dt seconds (or to the end) and sets the values; true once the tween has ended.</summary>
        internal bool Advance(float dt, bool toEnd)
        {
            elapsed += dt;
            if (elapsed < parms.delay && !toEnd) return false;
            Start();
            double time = elapsed - parms.delay;
            int loops = parms.loops < 0 ? int.MaxValue : Math.Max(parms.loops, 1);
            bool ended = toEnd || time >= duration * loops;
            int loop = ended ? loops - 1 : (int)(time / duration);
            float share = ended ? 1 : (float)((time - loop * duration) / duration);
            if (parms.loopType == LoopType.Yoyo && loop % 2 == 1) share = 1 - share;
            float factor = kind == Kind.Shake
                ? shakeAmplitude * (1 - share) * MathF.Sin(2 * MathF.PI * share / shakePeriod)
                : EaseCurve.Evaluate(parms.easeType, share, parms.overshootOrAmplitude);
            foreach (PropTween p in props)
            {
                float[] v = new float[p.start.Length];
                for (int i = 0; i < v.Length; i++)
                {
                    v[i] = kind == Kind.Shake ? p.start[i] + p.given[i] * factor : p.start[i] + (p.end[i] - p.start[i]) * factor;
                }
                p.set(FromFloats(p.type, v));
            }
            if (parms.onUpdate != null) parms.onUpdate();
            return ended;
        }

        internal void OnComplete()
        {
            if (parms.onComplete != null) parms.onComplete();
        }

        /// <summary>To and Shake start from the values the target has once the delay is over.</summary>
        private void Start()
        {
            if (started) return;
            started = true;
            if (kind == Kind.From) return;
            foreach (PropTween p in props)
            {
                p.start = ToFloats(p.get());
                p.end = p.given;
            }
        }

        private static PropTween Find(object target, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                PropertyInfo property = t.GetProperty(name, flags);
                if (property != null)
                {
                    return new PropTween { type = property.PropertyType, get = () => property.GetValue(target), set = v => property.SetValue(target, v) };
                }
                FieldInfo field = t.GetField(name, flags);
                if (field != null)
                {
                    return new PropTween { type = field.FieldType, get = () => field.GetValue(target), set = v => field.SetValue(target, v) };
                }
            }
            return null;
        }

        private static float[] ToFloats(object value)
        {
            if (value is Vector2) { Vector2 v = (Vector2)value; return new[] { v.x, v.y }; }
            if (value is Vector3) { Vector3 v = (Vector3)value; return new[] { v.x, v.y, v.z }; }
            if (value is Quaternion) { Quaternion q = (Quaternion)value; return new[] { q.x, q.y, q.z, q.w }; }
            if (value is Color) { Color c = (Color)value; return new[] { c.r, c.g, c.b, c.a }; }
            return new[] { Convert.ToSingle(value) };
        }

        private static object FromFloats(Type type, float[] v)
        {
            if (type == typeof(Vector2)) return new Vector2(v[0], v[1]);
            if (type == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
            if (type == typeof(Color)) return new Color(v[0], v[1], v[2], v[3]);
            if (type == typeof(Quaternion))
            {
                float length = MathF.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2] + v[3] * v[3]);
                return new Quaternion(v[0] / length, v[1] / length, v[2] / length, v[3] / length);
            }
            // int rounds to the nearest; float and other numbers convert.
            return Convert.ChangeType(type == typeof(int) ? MathF.Round(v[0]) : v[0], type);
        }
    }

    /// <summary>Creates and controls the tweens.</summary>
    public static class HOTween
    {
        private static TweenRunner runner;

        /// <summary>The running tweens, kept by the hidden runner object (made again if it was destroyed).</summary>
        private static List<Tweener> Tweens
        {
            get
            {
                if (runner == null)
                {
                    GameObject go = new GameObject("HOTween");
                    Object.DontDestroyOnLoad(go);
                    runner = go.AddComponent<TweenRunner>();
                }
                return runner.tweens;
            }
        }

        /// <summary>Tweens the target's properties from their current values to the given ones.</summary>
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            return Add(new Tweener(target, duration, parms, Tweener.Kind.To, 0, 0));
        }

        /// <summary>Sets the target's properties to the given values and tweens them back to the current ones.</summary>
        public static Tweener From(object target, float duration, TweenParms parms)
        {
            return Add(new Tweener(target, duration, parms, Tweener.Kind.From, 0, 0));
        }

        /// <summary>
        /// Shakes the target's properties around their current values, by up to the given values
        /// times amplitude, period being one swing's share of the duration, then back to them.
        /// </summary>
        public static Tweener Shake(object target, float duration, TweenParms parms, float amplitude, float period)
        {
            return Add(new Tweener(target, duration, parms, Tweener.Kind.Shake, amplitude, period));
        }

        /// <summary>Stops the target's tweens where they are.</summary>
        public static void Kill(object target)
        {
            foreach (Tweener tweener in Tweens.FindAll(t => t.target == target))
            {
                tweener.killed = true;
                Tweens.Remove(tweener);
            }
        }

        public static bool IsTweening(object target)
        {
            return Tweens.Exists(t => t.target == target);
        }

        /// <summary>Jumps the target's tweens to their end and calls their OnComplete.</summary>
        public static void Complete(object target)
        {
            foreach (Tweener tweener in Tweens.FindAll(t => t.target == target))
            {
                Tweens.Remove(tweener);
                tweener.killed = true;
                tweener.Advance(0, true);
                tweener.OnComplete();
            }
        }

        private static Tweener Add(Tweener tweener)
        {
            Tweens.Add(tweener);
            return tweener;
        }

        /// <summary>The hidden object's behaviour: advances every tween each frame.</summary>
        private class TweenRunner : MonoBehaviour
        {
            public readonly List<Tweener> tweens = new List<Tweener>();

            private void Update()
            {
                foreach (Tweener tweener in tweens.ToArray())
                {
                    if (tweener.killed) continue;
                    // A tween of a destroyed object is dropped.
                    Object unityObject = tweener.target as Object;
                    if (tweener.target is Object && unityObject == null)
                    {
                        tweens.Remove(tweener);
                        continue;
                    }
                    try
                    {
                        if (tweener.Advance(tweener.IsUpdatedInRealTime ? Time.unscaledDeltaTime : Time.deltaTime, false) && !tweener.killed)
                        {
                            tweens.Remove(tweener);
                            tweener.killed = true;
                            tweener.OnComplete();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}
