/*
 * Base for the launcher's states. The launcher activates, updates and deactivates them, and each
 * exposes the ball it holds so OnMinigameEnded can destroy that ball's game object.
 */
using System;
using BelmeZa;
using UnityEngine;

namespace MinigameGravity
{
    public abstract class LauncherState : BelmeZa.UnityBehaviour
    {
        /// <summary>
        /// Raised by the fire state with the launched ball.
        /// </summary>
        public Action<SoccerBall> BallLaunched;

        protected abstract Optional<SoccerBall> Ball { get; }

        public virtual void OnActivate(Launcher launcher)
        {
        }

        public virtual void OnDeactivate(Launcher launcher)
        {
        }

        public virtual void UpdateState(Launcher launcher)
        {
        }

        public void OnMinigameEnded()
        {
            if (Ball.HasValue)
                Destroy(Ball.Value.gameObject);
        }
    }
}
