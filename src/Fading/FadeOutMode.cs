/*
 * Mirror of the fade-in mode: it lowers a fader's value from its current level to 0 over a set
 * time, then forces 0, stops the fader and invokes the callback. The clock advances after each
 * value is written.
 */
using System;
using BelmeZa;
using UnityEngine;

namespace Fading
{
    public class FadeOutMode : FadeMode
    {
        #region Private Fields

        private float currentTime;
        
        private float totalTime;

        private Action<Fader> onDone;

        #endregion

        #region Public Methods

        public void FadeOut(Fader fader, float time, Action<Fader> onDone)
        {
            // Maps the current value to elapsed time: value 0.25 with time 2 gives currentTime
            // 1.5, so the fade lasts the remaining 0.5 seconds.
            this.currentTime = time -fader.GetFloat() * time;
            this.totalTime = time;

            this.onDone = onDone;
        }
        #endregion

        #region FadeMode Members

        public void UpdateFade(Fader fader)
        {
            this.ChangeMaterialAlpha(fader);
            this.TryStop(fader);
        }

        public void OnActivate(Fader fader)
        {

        }

        public bool IsFadingIn()
        {
            return false;
        }

        public bool IsFadingOut()
        {
            return true;
        }

        public bool IsStopped()
        {
            return false;
        }
        #endregion

        #region Private Methods
        private void ChangeMaterialAlpha(Fader fader)
        {
            // The value is 1 minus the elapsed fraction, clamped to 0..1.
            fader.SetFloat(Mathf.Clamp01(1.0f - (this.currentTime / this.totalTime)));
        }

        private void TryStop(Fader fader)
        {
            this.currentTime += Time.deltaTime;

            if (this.currentTime >= this.totalTime)
            {
                fader.SetFloat(0.0f);
                fader.Stop();

                FunctionUtil.SafeInvoke(this.onDone, fader);
            }
        }
        #endregion
    }
}
