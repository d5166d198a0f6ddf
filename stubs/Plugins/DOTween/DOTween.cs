// Stand-in for DOTween's entry points: DOTween (sequences, generic tweens, killing), DOVirtual's
// delayed call, and the shortcut extensions the game calls on Transform, CanvasGroup and Graphic.
// Free tweens advance at the start of every frame that Engine.Step runs, by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>Only ErrorsOnly is used; the stand-in logs nothing but errors anyway.</summary>
    public enum LogBehaviour
    {
        ErrorsOnly
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new List<Tween>();
        internal static bool s_SafeMode = true;
        private static bool s_Hooked;

        static DOTween()
        {
            Engine.Resetting += () =>
            {
                s_Tweens.Clear();
                s_SafeMode = true;
                s_Hooked = false;
            };
        }

        /// <summary>Recycling is not modelled; safe mode kills a tween quietly when its target is destroyed.</summary>
        public static void Init(bool aRecycleAllByDefault, bool aUseSafeMode, LogBehaviour aLogBehaviour)
        {
            s_SafeMode = aUseSafeMode;
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(Func<Vector3> aGetter, Action<Vector3> aSetter, Vector3 aEndValue, float aDuration)
        {
            return Tweener.Vector(null, aGetter, aSetter, aEndValue, aDuration);
        }

        internal static void Add(Tween aTween)
        {
            if (!s_Hooked)
            {
                s_Hooked = true;
                Engine.FrameStart += Update;
            }
            s_Tweens.Add(aTween);
        }

        /// <summary>Kills the free tweens of aTarget, without OnComplete; returns how many.</summary>
        internal static int Kill(object aTarget)
        {
            int lCount = 0;
            foreach (Tween lTween in s_Tweens.ToArray())
            {
                if (lTween.m_Target == aTarget)
                {
                    lTween.Kill();
                    lCount++;
                }
            }
            return lCount;
        }

        private static void Update()
        {
            foreach (Tween lTween in s_Tweens.ToArray())
            {
                if (lTween.m_Active)
                {
                    lTween.Tick(lTween.m_IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
                }
            }
        }
    }

    public static class DOVirtual
    {
        /// <summary>Calls aCallback after aDelay seconds of real time (timeScale is ignored, as DOTween does by default).</summary>
        public static Tween DelayedCall(float aDelay, Action aCallback)
        {
            Sequence lSequence = DOTween.Sequence().AppendInterval(aDelay).OnComplete(aCallback);
            lSequence.m_IgnoreTimeScale = true;
            return lSequence;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform aTarget, Vector3 aEndValue, float aDuration)
        {
            return Tweener.Vector(aTarget, () => aTarget.position, v => aTarget.position = v, aEndValue, aDuration);
        }

        public static Tweener DOMoveX(this Transform aTarget, float aEndValue, float aDuration)
        {
            return Tweener.Float(aTarget, () => aTarget.position.x, x =>
            {
                Vector3 lPosition = aTarget.position;
                lPosition.x = x;
                aTarget.position = lPosition;
            }, aEndValue, aDuration);
        }

        public static Tweener DOMoveY(this Transform aTarget, float aEndValue, float aDuration)
        {
            return Tweener.Float(aTarget, () => aTarget.position.y, y =>
            {
                Vector3 lPosition = aTarget.position;
                lPosition.y = y;
                aTarget.position = lPosition;
            }, aEndValue, aDuration);
        }

        /// <summary>With aSnapping, every position set is rounded to whole units.</summary>
        public static Tweener DOLocalMove(this Transform aTarget, Vector3 aEndValue, float aDuration, bool aSnapping = false)
        {
            return Tweener.Vector(aTarget, () => aTarget.localPosition, v => aTarget.localPosition = aSnapping
                ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v, aEndValue, aDuration);
        }

        /// <summary>Turns the shortest way to the Euler angles aEndValue.</summary>
        public static Tweener DORotate(this Transform aTarget, Vector3 aEndValue, float aDuration)
        {
            return Tweener.Rotation(aTarget, () => aTarget.rotation, q => aTarget.rotation = q, aEndValue, aDuration);
        }

        public static Tweener DOLocalRotate(this Transform aTarget, Vector3 aEndValue, float aDuration, RotateMode aMode)
        {
            return Tweener.Rotation(aTarget, () => aTarget.localRotation, q => aTarget.localRotation = q, aEndValue, aDuration);
        }

        public static Tweener DOScale(this Transform aTarget, float aEndValue, float aDuration)
        {
            return Tweener.Vector(aTarget, () => aTarget.localScale, v => aTarget.localScale = v,
                new Vector3(aEndValue, aEndValue, aEndValue), aDuration);
        }

        public static Tweener DOScaleY(this Transform aTarget, float aEndValue, float aDuration)
        {
            return Tweener.Float(aTarget, () => aTarget.localScale.y, y =>
            {
                Vector3 lScale = aTarget.localScale;
                lScale.y = y;
                aTarget.localScale = lScale;
            }, aEndValue, aDuration);
        }

        public static Tweener DOFade(this CanvasGroup aTarget, float aEndValue, float aDuration)
        {
            return Tweener.Float(aTarget, () => aTarget.alpha, a => aTarget.alpha = a, aEndValue, aDuration);
        }

        public static Tweener DOFade(this Graphic aTarget, float aEndValue, float aDuration)
        {
            return Tweener.Float(aTarget, () => aTarget.color.a, a =>
            {
                Color lColor = aTarget.color;
                lColor.a = a;
                aTarget.color = lColor;
            }, aEndValue, aDuration);
        }

        /// <summary>Kills the tweens made on aTarget, without OnComplete; returns how many.</summary>
        public static int DOKill(this Component aTarget)
        {
            return DOTween.Kill(aTarget);
        }
    }
}
