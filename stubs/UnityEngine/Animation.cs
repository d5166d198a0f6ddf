// Stand-in for the Unity engine's Animation, AnimationClip, AnimationState, Animator (with its controller's
// clip events) and ParticleSystem: they keep what is played and set on them and time it with Time; nothing
// moves or is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component
    {
        public Animation animation { get { return GetComponent<Animation>(); } }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        internal AnimationState(AnimationClip aClip, string aName)
        {
            clip = aClip;
            name = aName;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; private set; }
        public float length { get { return clip.length; } }
        public bool enabled { get; internal set; }
        internal float m_StartTime;

        /// <summary>Seconds since it was played (Time.time).</summary>
        public float time
        {
            get { return enabled ? Time.time - m_StartTime : 0f; }
        }

        internal bool Finished
        {
            get { return clip.wrapMode != WrapMode.Loop && clip.wrapMode != WrapMode.PingPong && time >= length; }
        }
    }

    /// <summary>Plays its clips by name; a clip plays for its length unless it loops.</summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

        public AnimationState this[string aName]
        {
            get { return m_States.TryGetValue(aName, out AnimationState lState) ? lState : null; }
        }

        public void AddClip(AnimationClip aClip, string aName)
        {
            m_States[aName] = new AnimationState(aClip, aName);
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState lState in m_States.Values)
                {
                    if (lState.enabled && !lState.Finished)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsPlaying(string aName)
        {
            AnimationState lState = this[aName];
            return lState != null && lState.enabled && !lState.Finished;
        }

        /// <summary>Stops the others and plays the named clip from its start; false when there is no such clip.</summary>
        public bool Play(string aName)
        {
            AnimationState lState = this[aName];
            if (lState == null)
            {
                Debug.LogWarning("The animation state " + aName + " could not be played because it couldn't be found!");
                return false;
            }
            Stop();
            lState.enabled = true;
            lState.m_StartTime = Time.time;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState lState in m_States.Values)
            {
                lState.enabled = false;
            }
        }
    }

    /// <summary>An event of a clip: the message sent to the animated object, at its time in the clip.</summary>
    [Serializable]
    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    /// <summary>An Animator's controller, as a data asset: for each trigger, the events of the clip it starts.</summary>
    public class RuntimeAnimatorController : ScriptableObject
    {
        [Serializable]
        public class TriggeredClip
        {
            public string trigger;
            public List<AnimationEvent> events;
        }

        public List<TriggeredClip> clips;
    }

    /// <summary>
    /// Keeps its parameters (bools and triggers) by their hash. A trigger that starts a clip of its
    /// controller is taken, and the clip's events are sent to its object at their times.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        [NonSerialized] private List<AnimationEvent> m_Pending = new List<AnimationEvent>();
        [NonSerialized] private float m_ClipStart;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>A stable hash of the name (FNV-1a).</summary>
        public static int StringToHash(string aName)
        {
            unchecked
            {
                uint lHash = 2166136261;
                foreach (char lChar in aName)
                {
                    lHash = (lHash ^ lChar) * 16777619;
                }
                return (int)lHash;
            }
        }

        public void SetBool(string aName, bool aValue) { m_Bools[StringToHash(aName)] = aValue; }
        public void SetBool(int aId, bool aValue) { m_Bools[aId] = aValue; }
        public bool GetBool(string aName) { return GetBool(StringToHash(aName)); }
        public bool GetBool(int aId) { return m_Bools.TryGetValue(aId, out bool lValue) && lValue; }

        /// <summary>A trigger is a bool that stays set until reset; GetBool reads it.</summary>
        public void SetTrigger(string aName)
        {
            SetBool(aName, true);
            RuntimeAnimatorController.TriggeredClip lClip = runtimeAnimatorController?.clips?.Find(c => c.trigger == aName);
            if (lClip != null)
            {
                ResetTrigger(aName);
                if (m_Pending.Count == 0)
                {
                    Engine.FrameStart += PlayEvents;
                }
                m_Pending = new List<AnimationEvent>(lClip.events);
                m_Pending.Sort((a, b) => a.time.CompareTo(b.time));
                m_ClipStart = Time.time;
            }
        }

        public void ResetTrigger(string aName) { SetBool(aName, false); }

        private void PlayEvents()
        {
            while (this != null && isActiveAndEnabled && m_Pending.Count > 0 && Time.time - m_ClipStart >= m_Pending[0].time)
            {
                AnimationEvent lEvent = m_Pending[0];
                m_Pending.RemoveAt(0);
                gameObject.SendMessage(lEvent.functionName);
            }
            if (this == null || m_Pending.Count == 0)
            {
                Engine.FrameStart -= PlayEvents;
            }
        }

        /// <summary>Sets the parameters back to their defaults.</summary>
        public void Rebind()
        {
            m_Bools.Clear();
        }
    }

    /// <summary>Emits for its duration (forever when looping) and stays alive for the particles' lifetime after.</summary>
    public class ParticleSystem : Component
    {
        [NonSerialized] private float m_PlayTime = float.NaN;
        [NonSerialized] private float m_StopTime = float.NaN;

        public float duration { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public bool loop { get; set; } = true;

        public bool isPlaying
        {
            get { return !float.IsNaN(m_PlayTime) && float.IsNaN(m_StopTime) && (loop || Time.time - m_PlayTime < duration); }
        }

        public void Play()
        {
            m_PlayTime = Time.time;
            m_StopTime = float.NaN;
        }

        public void Stop()
        {
            if (isPlaying)
            {
                m_StopTime = Time.time;
            }
        }

        public bool IsAlive()
        {
            if (float.IsNaN(m_PlayTime))
            {
                return false;
            }
            float lEmitEnd = !float.IsNaN(m_StopTime) ? m_StopTime : loop ? float.PositiveInfinity : m_PlayTime + duration;
            return Time.time < lEmitEnd + startLifetime;
        }
    }
}
