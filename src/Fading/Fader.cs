using System;
using BelmeZa;

namespace Fading
{
    /// <summary>
    /// Base for anything with a 0..1 alpha; subclasses only store and read the value, while the
    /// active FadeMode drives it each frame.
    /// </summary>
    public abstract class Fader : UnityBehaviour
    {
        private FadeMode fadeMode;
        public abstract void SetFloat(float newAlpha);
        public abstract float GetFloat();

        private FadeOutMode fadeOutMode = new FadeOutMode();
        private FadeInMode fadeInMode = new FadeInMode();
        private FadeNullMode fadeNullMode = new FadeNullMode();

        private FadeMode FadeMode
        {
            // Falls back to the null mode so callers can query IsFadingIn/IsFadingOut before Awake
            // has set a mode.
            get { return fadeMode ?? fadeNullMode; }
            set { fadeMode = value; }
        }

        /// <summary>
        /// Sets the current transparency to be invisible, no matter if the
        /// previously fading times have passed or not. For instance, if fading
        /// out for 2 seconds and calling this method after 0.5 seconds, the
        /// fading will end right away and the transparency will be set to
        /// invisible instead of the transparency that it would have reached
        /// after 2 seconds. The same applies for FadeInInstantly.
        /// </summary>
        public void FadeOutInstantly()
        {
            SetFloat(0f);
            // Switching to the null mode drops any running fade so it cannot overwrite the alpha
            // just set.
            FadeMode = fadeNullMode;
        }

        /// <summary>
        /// Sets the current transparency to be visible, no matter if the
        /// previously fading times have passed or not. For instance, if fading
        /// in for 2 seconds and calling this method after 0.5 seconds, the
        /// fading will end right away and the transparency will be set to
        /// visible instead of the transparency that it would have reached
        /// after 2 seconds. The same applies for FadeOutInstantly.
        /// </summary>
        public void FadeInInstantly()
        {
            SetFloat(1f);
            FadeMode = fadeNullMode;
        }

        /// <summary>
        /// Each half takes totalTime / 2, e.g. 3 seconds gives 1.5 s in and 1.5 s out; onMidPoint
        /// runs right after the fade out starts.
        /// </summary>
        public void FadeInThenFadeOut(float totalTime, Action<Fader> onDone = null, Action<Fader> onMidPoint = null)
        {
            Action<Fader> fadeOut = fader => 
            {
                FadeOut(totalTime / 2f, onDone);
                FunctionUtil.SafeInvoke(onMidPoint, this);
            };
            FadeIn(totalTime / 2f, fadeOut);
        }

        public void Fade(bool state, float time, Action<Fader> onDone = null)
        {
            if (state)
            {
                FadeIn(time, onDone);
            }
            else
            {
                FadeOut(time, onDone);
            }
        }
        /// <summary>
        /// Gradually increases the alpha for a given amount of time
        /// until it reaches the visible state. If you want the alpha
        /// to increase instantly use FadeInInstantly. If already fading in,
        /// the call is ignored.
        /// <param name="time">The time it will take to reach a 1 alpha.</param>
        /// </summary>
        public void FadeIn(float time, Action<Fader> onDone = null)
        {
            // A zero time skips the fade modes and calls onDone immediately, in the same call.
            if (time == 0.0f)
            {
                FadeInInstantly();
                FunctionUtil.SafeInvoke(onDone, this);
            }
            else if (!FadeMode.IsFadingIn())
            {
                fadeInMode.FadeIn(this, time, onDone);
                ChangeState(fadeInMode);
            }
        }

        /// <summary>
        /// Gradually decreases the alpha for a given amount of time
        /// until it reaches the invisible state. If you want the alpha
        /// to decrease instantly use FadeOutInstantly. If already fading out,
        /// the call is ignored.
        /// <param name="time">The time it will take to reach a 0 alpha.</param>
        /// </summary>
        public void FadeOut(float time, Action<Fader> onDone = null)
        {
            // A zero time skips the fade modes and calls onDone immediately, in the same call.
            if (time == 0.0f)
            {
                FadeOutInstantly();
                FunctionUtil.SafeInvoke(onDone, this);
        }
            else if (!FadeMode.IsFadingOut())
        {
             fadeOutMode.FadeOut(this, time, onDone);
                ChangeState(fadeOutMode);
            }
        }

        /// <summary>
        /// Stops the fading of the fader, so that its alpha remains as it was
        /// when this method was called.
        /// </summary>
        public void Stop()
        {
            ChangeState(fadeNullMode);
        }

        void Awake()
        {
            // Sets a mode before the first Update, which reads the raw field and not the null-safe
            // property.
            ChangeState(fadeNullMode);
        }

        protected virtual void Update()
        {
            fadeMode.UpdateFade(this);
        }

        /// <summary>
        /// The field is assigned before OnActivate so the mode sees itself as current.
        /// </summary>
        private void ChangeState(FadeMode mode)
        {
            fadeMode = mode;
            mode.OnActivate(this);
        }
    }
}
