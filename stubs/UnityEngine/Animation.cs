// Stand-in for the Unity engine (UnityEngine): legacy Animation with clips by name, their states'
// time and speed advanced every frame (nothing is animated).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        /// <summary>Settable here: the host gives the length the clip's keys would give (1 s by default).</summary>
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }

    public sealed class AnimationState
    {
        public AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
            wrapMode = clip.wrapMode;
        }

        public string name { get; set; }
        public AnimationClip clip { get; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip.length;
        public float normalizedTime { get { return length == 0 ? 0 : time / length; } set { time = value * length; } }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        /// <summary>The default clip, played by Play().</summary>
        public AnimationClip clip { get; set; }
        /// <summary>The wrap mode of states whose own is Default.</summary>
        public WrapMode wrapMode { get; set; }
        public bool isPlaying => states.Exists(s => s.enabled);

        /// <summary>Null for a name with no clip.</summary>
        public AnimationState this[string name] => states.Find(x => x.name == name);

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState(newName, clip));
        }

        /// <summary>Plays the default clip; with none set, plays nothing.</summary>
        public bool Play()
        {
            if (clip != null)
            {
                AnimationState state = states.Find(s => s.clip == clip);
                if (state == null) AddClip(clip, clip.name);
                return Play(state?.name ?? clip.name);
            }
            return false;
        }

        /// <summary>Stops (and rewinds) the others; a state already playing goes on from where it is.
        /// A name with no clip plays nothing.</summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            foreach (AnimationState s in states)
                if (s != state) Stop(s);
            state.enabled = true;
            return true;
        }

        /// <summary>Stand-in: switches at once, with no blending.</summary>
        public void CrossFade(string animation) => Play(animation);

        public void Stop() { foreach (AnimationState s in states) Stop(s); }

        public void Stop(string name)
        {
            AnimationState s = states.Find(x => x.name == name);
            if (s != null) Stop(s);
        }

        static void Stop(AnimationState s)
        {
            s.enabled = false;
            s.time = 0;
        }

        public bool IsPlaying(string name) => states.Exists(s => s.name == name && s.enabled);

        public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();

        /// <summary>Loop and PingPong keep counting (normalizedTime passes 1, as in Unity); the other
        /// modes hold at the end (at 0 when running backwards) and stay playing, as ClampForever does.</summary>
        internal void Advance(float deltaTime)
        {
            foreach (AnimationState s in states)
            {
                if (!s.enabled) continue;
                s.time += deltaTime * s.speed;
                WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                if (mode != WrapMode.Loop && mode != WrapMode.PingPong)
                    s.time = Math.Max(0, Math.Min(s.length, s.time));
            }
        }
    }

    public static partial class Runner
    {
        internal static readonly List<Animation> animations = new List<Animation>();
    }
}
