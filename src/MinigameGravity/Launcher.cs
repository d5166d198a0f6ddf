/*
 * Runs the cannon as a state machine of LauncherState components and mirrors the gravity
 * minigame's state into usability flags. ChangeState deactivates the old state and unsubscribes
 * from its BallLaunched event, then subscribes to the new state and activates it. Because of this,
 * only the active state's launches are raised again as this object's BallLaunched. Each LateUpdate
 * first updates every launcher piece and then the active state. WaitForFire and Firing make the
 * launcher usable; Observation makes it unusable, tells the active state the round has ended, and
 * reloads. Config changes rewrite the gravity panel text.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

namespace MinigameGravity
{
    /// <summary>
    /// This represents the big cannon, made of launcher pieces. States:<br/>
    /// Start<br/>
    /// FreeLook - can look around<br/>
    /// Fire - launches the ball<br/>
    /// Reload - reload the launcher<br/>
    /// </summary>
    public class Launcher : UnityBehaviour, Resetable
    {
        // Dependencies
        [SerializeField] [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Minigame minigame;

        [SerializeField] [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private CardboardHead head;

        /// <summary>
        /// All LauncherPiece components found, each updated every LateUpdate before the state runs.
        /// </summary>
        [SerializeField] [SerializationOptions(FindAll = true, RequireNotNull = true)]
        private List<LauncherPiece> pieces;

        [SerializeField] private LauncherState startState;
        [SerializeField] [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private LauncherFreeLookState freeLookState;

        [SerializeField] [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private LauncherFireState fireState;

        [SerializeField] [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private LauncherReloadState reloadState;

        [SerializeField] [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private LauncherWaitEndFireState waitEndFire;
        [SerializeField] [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private MinigameConfig config;

        [SerializeField] [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private ViewerInteraction viewerInteraction;

        [SerializeField] [SerializationOptions(RequireNotNull = true)]
        private Text gravityPanelTitle;

        [SerializeField] [SerializationOptions(RequireNotNull = true)]
        private Text gravityPanelContent;

        // Events
        public event Action<SoccerBall> BallLaunched;
        public event Action<Launcher> LauncherUsabilityChanged;

        // State
        private LauncherState state;
        private bool isLauncherUseable;
        private bool isWaitingForFire;

        // Launcher
        public bool IsLauncherUseable
        {
            get { return isLauncherUseable; }
            private set
            {
                // The event fires only on a real change, so repeated WaitForFire and Firing states
                // do not raise it again.
                if (isLauncherUseable != value)
                {
                    isLauncherUseable = value;
                    FunctionUtil.SafeInvoke(LauncherUsabilityChanged, this);
                }
            }
        }

        public bool IsWaitingFirstInput
        {
            get { return isWaitingForFire; }
            set { isWaitingForFire = value; }
        }

        public float LaunchVelocity
        {
            get { return config.LaunchVelocity; }
        }

        public void FreeLookState(SoccerBall ball)
        {
            // Each entry method hands the ball to its state before activating it, so that state's
            // OnActivate already has the ball.
            freeLookState.BallToLaunch = ball;
            ChangeState(freeLookState);
        }

        public void FireState(SoccerBall ball)
        {
            fireState.BallToLaunch = ball;
            ChangeState(fireState);
        }

        public void ReloadState()
        {
            ChangeState(reloadState);
        }

        public void WaitEndFire(SoccerBall ball)
        {
            waitEndFire.SoccerBallToWaitOn = ball;
            ChangeState(waitEndFire);
        }

        private void ChangeState(LauncherState newState)
        {
            LauncherState oldState = state;
            // state is updated before OnDeactivate runs, so code in the old state's OnDeactivate
            // already sees the new state as current.
            state = newState;

            // On the first call, from Start, there is no old state, so this block is skipped.
            if (oldState)
            {
                oldState.OnDeactivate(this);
                oldState.BallLaunched -= OnBallLaunched;
            }

            newState.BallLaunched += OnBallLaunched;
            newState.OnActivate(this);
        }

        private void OnBallLaunched(SoccerBall ball)
        {
            FunctionUtil.SafeInvoke(BallLaunched, ball);
        }

        // Handlers
        private void LateUpdate()
        {
            for (int i = 0; i < pieces.Count; i++)
            {
                pieces[i].UpdatePiece(this);
            }

            // Relies on Start having set a state; Unity runs Start before the first LateUpdate.
            state.UpdateState(this);
        }

        private void Start()
        {
            ChangeState(startState);
        }

        private void Awake()
        {
            minigame.StateChanged += MinigameOnStateChanged;
            config.ConfigChanged += OnConfigChanged;
        }

        private void OnConfigChanged(ConfigChangedArgs configChangedArgs)
        {
            gravityPanelTitle.text = Localization.Get(config.CurrentConfig.PlanetGravityTitleId);
            // Example: a RealGravity of 9.81 is shown as 9.81m/s^2, with the decimal separator of
            // the current culture.
            gravityPanelContent.text = String.Format("{0}m/s^2", config.CurrentConfig.RealGravity);
        }

        private void MinigameOnStateChanged(MinigameGravityState minigameGravityState)
        {
            if (minigameGravityState == MinigameGravityState.WaitForFire) // On round start
            {
                IsLauncherUseable = true;
                isWaitingForFire = true;
            }

            if (minigameGravityState == MinigameGravityState.Firing) // On firing state
            {
                IsLauncherUseable = true;
                isWaitingForFire = false;
            }

            if (minigameGravityState == MinigameGravityState.Observation) // When the ball is in the air or on the ground
            {
                IsLauncherUseable = false;
                isWaitingForFire = false;
                // The active state is told the round has ended before the switch to reload, while
                // it is still the current state.
                state.OnMinigameEnded();

                ReloadState();
            }
        }

        /// <summary>
        /// Resetable entry point; a reset returns the cannon to its reload state.
        /// </summary>
        public void Reset()
        {
            ReloadState();
        }
    }
}
