// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, coroutines (yield null or a number,
// WaitForSeconds in scaled time, a Coroutine, an AsyncOperation) and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines and Invoke run on the shared lists kept by Runner. StartCoroutine runs a routine
    /// up to its first yield and adds it to Runner.coroutines. RunCoroutines resumes the routines
    /// whose wait is over and drops the finished ones. RunInvokes calls the due methods in order of
    /// due time, skipping owners that have been destroyed.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle: Awake sent, OnEnable sent (and no OnDisable since), Start sent, waiting for
        // Runner.Wake (built by the host, outside any script).
        internal bool awoken, enabledSent, started, deferred;

        public Coroutine StartCoroutine(IEnumerator routine) => Runner.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Runner.FindMethod(GetType(), methodName, 1) ?? Runner.FindMethod(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            return Runner.StartCoroutine(this, routine, methodName);
        }

        /// <summary>Stops every coroutine of this script started by that name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Runner.coroutines)
                if (ReferenceEquals(c.owner, this) && c.methodName == methodName) c.done = true;
        }

        /// <summary>Calls the method after time seconds of scaled time, even if the object is inactive by then.</summary>
        public void Invoke(string methodName, float time)
        {
            MethodInfo m = Runner.FindMethod(GetType(), methodName, 0);
            if (m == null)
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else
                Runner.invokes.Add(new Runner.Invocation { owner = this, method = m, due = Time.now + time });
        }

        public void CancelInvoke(string methodName) => Runner.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method.Name == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal object wait;
        internal int waitFrame;
        internal double resumeAt;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static partial class Runner
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();

        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal MethodInfo method;
            internal double due;
        }

        /// <summary>Runs the routine at once up to its first yield, as Unity does.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
                if (ReferenceEquals(c.owner, owner)) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            depth++;
            try
            {
                bool more = c.routine.MoveNext();
                if (c.done) return;
                if (!more)
                {
                    // A coroutine waiting for this one goes on in the same frame.
                    c.done = true;
                    foreach (Coroutine waiting in coroutines.ToArray())
                        if (waiting.wait == c && !waiting.done && waiting.waitFrame < Time.frameCount) Advance(waiting);
                    return;
                }
                c.wait = c.routine.Current;
                c.waitFrame = Time.frameCount;
                if (c.wait is WaitForSeconds w) c.resumeAt = Time.now + w.seconds;
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogException(e);
            }
            finally { depth--; }
        }

        // A coroutine resumes at the earliest in the frame after it yielded.
        static bool Ready(Coroutine c)
        {
            if (c.waitFrame >= Time.frameCount) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.now >= c.resumeAt - 1e-6;
                case Coroutine inner: return inner.done;
                case AsyncOperation op: return op.isDone;
                // Unlike Unity, which runs a yielded IEnumerator as a nested coroutine, this stub
                // never runs one: the outer routine simply resumes in the next frame, as it does
                // for null or a number.
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Ready(c)) Advance(c);
            coroutines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => Time.now >= i.due - 1e-6).OrderBy(i => i.due).ToArray())
            {
                if (!invokes.Remove(i) || i.owner.destroyed) continue;
                Call(i.owner, i.method, null);
            }
        }
    }
}
