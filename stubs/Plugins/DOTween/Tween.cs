// Stand-in for DOTween's tweens: a Tweener eases one value from where it is when it starts to an
// end value; a Sequence lays tweens and intervals out on one timeline and plays them by time.
// Both loop (Restart or Yoyo), wait out a delay and call OnComplete; DOTween steps the free ones.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutSine
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>Only the shortest way round (Fast) is used by the game.</summary>
    public enum RotateMode
    {
        Fast
    }

    public abstract class Tween
    {
        internal object m_Target;
        internal float m_Delay;
        internal float m_Duration;
        internal int m_Loops = 1;
        internal LoopType m_LoopType = LoopType.Restart;
        internal Ease m_Ease = Ease.OutQuad;
        internal bool m_IgnoreTimeScale;
        internal bool m_Active = true;
        internal bool m_Started;
        internal Action m_OnComplete;
        internal Sequence m_Parent;
        internal float m_SequenceStart;
        private float m_Elapsed;
        private bool m_Completed;

        /// <summary>One loop's length, or all loops' (infinity when it loops forever); no delay.</summary>
        public float Duration(bool aIncludeLoops = true)
        {
            if (!aIncludeLoops)
            {
                return m_Duration;
            }
            return m_Loops < 0 ? float.PositiveInfinity : m_Duration * m_Loops;
        }

        protected abstract void Startup();

        /// <summary>Shows the tween at aPosition, the eased fraction of one loop.</summary>
        protected abstract void Apply(float aPosition);

        private bool TargetGone
        {
            get { return m_Target is UnityEngine.Object lObject && lObject == null; }
        }

        /// <summary>Advances a free tween by aDeltaTime; it is killed when done or its target is destroyed.</summary>
        internal void Tick(float aDeltaTime)
        {
            if (TargetGone)
            {
                if (!DOTween.s_SafeMode)
                {
                    Debug.LogError("DOTween: the target of a tween was destroyed; the tween is killed.");
                }
                Kill();
                return;
            }
            m_Elapsed += aDeltaTime;
            if (m_Elapsed >= m_Delay)
            {
                Goto(m_Elapsed - m_Delay);
                if (m_Completed)
                {
                    Kill();
                }
            }
        }

        /// <summary>Shows the tween aTime seconds after its delay; starts it the first time.</summary>
        internal void Goto(float aTime)
        {
            if (TargetGone)
            {
                return;
            }
            if (!m_Started)
            {
                m_Started = true;
                Startup();
            }
            bool lDone = aTime >= Duration(true) - 1e-5f;
            float lPosition = 1f;
            if (m_Duration > 0f)
            {
                int lLoop = lDone ? m_Loops - 1 : (int)(aTime / m_Duration);
                lPosition = lDone ? 1f : Mathf.Clamp01((aTime - lLoop * m_Duration) / m_Duration);
                if (m_LoopType == LoopType.Yoyo && lLoop % 2 == 1)
                {
                    lPosition = 1f - lPosition;
                }
            }
            Apply(Evaluate(m_Ease, lPosition));
            if (lDone && !m_Completed)
            {
                m_Completed = true;
                Call(m_OnComplete);
            }
            else if (!lDone)
            {
                m_Completed = false;
            }
        }

        internal virtual void Kill()
        {
            m_Active = false;
            DOTween.s_Tweens.Remove(this);
        }

        private static float Evaluate(Ease aEase, float aT)
        {
            switch (aEase)
            {
                case Ease.OutQuad:
                    return aT * (2f - aT);
                case Ease.OutSine:
                    return (float)Math.Sin(aT * Math.PI * 0.5);
                default:
                    return aT;
            }
        }

        private static void Call(Action aCallback)
        {
            try
            {
                aCallback?.Invoke();
            }
            catch (Exception lException)
            {
                if (Engine.RethrowExceptions)
                {
                    throw;
                }
                Debug.LogException(lException);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal bool m_Relative;

        internal static Tweener Float(object aTarget, Func<float> aGetter, Action<float> aSetter, float aEndValue, float aDuration)
        {
            return new ValueTweener<float>(aTarget, aGetter, aSetter, aEndValue, aDuration,
                (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        internal static Tweener Vector(object aTarget, Func<Vector3> aGetter, Action<Vector3> aSetter, Vector3 aEndValue, float aDuration)
        {
            return new ValueTweener<Vector3>(aTarget, aGetter, aSetter, aEndValue, aDuration, Vector3.LerpUnclamped, (a, b) => a + b);
        }

        internal static Tweener Rotation(object aTarget, Func<Quaternion> aGetter, Action<Quaternion> aSetter, Vector3 aEndValue, float aDuration)
        {
            return new ValueTweener<Quaternion>(aTarget, aGetter, aSetter, Quaternion.Euler(aEndValue), aDuration,
                Quaternion.SlerpUnclamped, (a, b) => a * b);
        }
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> m_Getter;
        private readonly Action<T> m_Setter;
        private readonly Func<T, T, float, T> m_Lerp;
        private readonly Func<T, T, T> m_Add;
        private T m_Start;
        private T m_End;

        public ValueTweener(object aTarget, Func<T> aGetter, Action<T> aSetter, T aEndValue, float aDuration,
            Func<T, T, float, T> aLerp, Func<T, T, T> aAdd)
        {
            m_Target = aTarget;
            m_Getter = aGetter;
            m_Setter = aSetter;
            m_End = aEndValue;
            m_Duration = aDuration;
            m_Lerp = aLerp;
            m_Add = aAdd;
            DOTween.Add(this);
        }

        protected override void Startup()
        {
            m_Start = m_Getter();
            if (m_Relative)
            {
                m_End = m_Add(m_Start, m_End);
            }
        }

        protected override void Apply(float aPosition)
        {
            m_Setter(m_Lerp(m_Start, m_End, aPosition));
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> m_Children = new List<Tween>();
        private float m_LastStart;

        internal Sequence()
        {
            m_Ease = Ease.Linear;
            DOTween.Add(this);
        }

        /// <summary>Places aTween at the end of the timeline.</summary>
        public Sequence Append(Tween aTween)
        {
            return Insert(m_Duration, aTween);
        }

        /// <summary>Places aTween at the same time as the last one placed.</summary>
        public Sequence Join(Tween aTween)
        {
            return Insert(m_LastStart, aTween);
        }

        /// <summary>Places aTween at aTime; the sequence plays it from then on, DOTween no longer does.</summary>
        public Sequence Insert(float aTime, Tween aTween)
        {
            DOTween.s_Tweens.Remove(aTween);
            aTween.m_Parent = this;
            aTween.m_SequenceStart = aTime;
            m_Children.Add(aTween);
            m_LastStart = aTime;
            m_Duration = Math.Max(m_Duration, aTime + aTween.m_Delay + aTween.Duration(true));
            return this;
        }

        public Sequence AppendInterval(float aInterval)
        {
            m_LastStart = m_Duration;
            m_Duration += aInterval;
            return this;
        }

        protected override void Startup()
        {
        }

        /// <summary>Shows every part that has begun at the time aPosition stands for.</summary>
        protected override void Apply(float aPosition)
        {
            float lTime = aPosition * m_Duration;
            foreach (Tween lChild in m_Children)
            {
                float lLocal = lTime - lChild.m_SequenceStart - lChild.m_Delay;
                if (lLocal >= 0f || lChild.m_Started)
                {
                    lChild.Goto(Math.Max(0f, lLocal));
                }
            }
        }

        internal override void Kill()
        {
            base.Kill();
            foreach (Tween lChild in m_Children)
            {
                lChild.m_Active = false;
            }
        }
    }

    /// <summary>Settings chained onto a tween as it is made.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T aTween, Ease aEase) where T : Tween
        {
            aTween.m_Ease = aEase;
            return aTween;
        }

        public static T SetDelay<T>(this T aTween, float aDelay) where T : Tween
        {
            aTween.m_Delay = aDelay;
            return aTween;
        }

        /// <summary>aLoops of -1 loops forever.</summary>
        public static T SetLoops<T>(this T aTween, int aLoops, LoopType aLoopType) where T : Tween
        {
            aTween.m_Loops = aLoops == 0 ? 1 : aLoops;
            aTween.m_LoopType = aLoopType;
            return aTween;
        }

        public static T OnComplete<T>(this T aTween, Action aAction) where T : Tween
        {
            aTween.m_OnComplete = aAction;
            return aTween;
        }

        /// <summary>The end value becomes an offset from the value the tween starts from.</summary>
        public static Tweener SetRelative(this Tweener aTween)
        {
            aTween.m_Relative = true;
            return aTween;
        }
    }
}
