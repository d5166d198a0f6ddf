/*
 * Fade mode that raises a fader's value to 1 over a set time, starting from its current value,
 * then stops the fader and invokes a callback. FadeIn configures the mode, and each UpdateFade
 * writes the value first and then advances the clock by the frame time.
 */
using System;
using BelmeZa;
using UnityEngine;


namespace Fading
{
    public class FadeInMode : FadeMode
    {
        #region Private Fields

        private float currentTime;
        
        private float totalTime;

        private Action<Fader> onDone;

        #endregion

        #region Public Methods

        public void FadeIn(Fader fader, float time, Action<Fader> onDone)
        {
            // Starts the clock at the current value: value 0.5 with time 2 gives currentTime 1,
            // leaving one second to reach 1.
            this.currentTime = fader.GetFloat()* time;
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
            return true;
        }

        public bool IsFadingOut()
        {
            return false;
        }

        public bool IsStopped()
        {
            return false;
        }
        #endregion

        #region Private Methods
        private void ChangeMaterialAlpha(Fader fader)
        {
            fader.SetFloat(Mathf.Clamp01(this.currentTime / this.totalTime));
        }

        private void TryStop(Fader fader)
        {
            // On finishing, the value is forced to exactly 1 before Stop and onDone, because the
            // ratio written earlier this frame came from the previous, smaller clock value.
            this.currentTime += Time.deltaTime;

            if (this.currentTime >= this.totalTime)
            {
                fader.SetFloat(1.0f);
                fader.Stop();

                FunctionUtil.SafeInvoke(this.onDone, fader);
            }
        }
        #endregion
    }
}
