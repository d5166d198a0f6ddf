/*
 * Timer for view mode transitions that counts elapsed frame time against a duration. Time and
 * duration both start at 1, so before any setup the transition reads as done with a lerp value of
 * 1. Once started, the timer keeps counting until the next setup resets it.
 */
using BelmeZa;
using UnityEngine;

namespace SolarSystem
{
    public class ViewModeTransitionTime
    {
        #region Fields

        private bool isStarted;
        private float time = 1;
        private float totalTime = 1;

        #endregion

        #region Public methods

        public void StartTransition()
        {
            this.isStarted = true;
        }

        public void SetupTransition(float totalTime)
        {
            this.time = 0;
            this.totalTime = totalTime;
        }

        public void Update()
        {
            if (this.isStarted)
            {
                this.time += Time.deltaTime;
            }
        }

        public bool IsTransitionDone()
        {
            return this.time >= this.totalTime;
        }

        public float TransitionLerpValue()
        {
            // A zero duration counts as already finished, which avoids dividing by zero.
            if (this.totalTime == 0)
            {
                return 1.0f;
            }
        
            // The result is not clamped: duration 2 after 3 seconds gives 1.5.
            return this.time / this.totalTime;
        }
        #endregion
    }
}
