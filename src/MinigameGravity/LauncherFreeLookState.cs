/*
 * Waits for the viewer to press to fire while the launcher is aimed freely. Input events only set
 * a request flag, and the next UpdateState consumes it. If the launcher is usable and the info
 * panel was not shown within the last half second, that update switches the launcher to its fire
 * state with the held ball and plays the fire sound at the ball's position.
 */
using UnityEngine;

namespace MinigameGravity
{
    public class LauncherFreeLookState : LauncherState
    {
        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private ViewerInteraction interaction;

        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private GenericInformationPanel infoPanel;

        /// <summary>
        /// Set by input and cleared on every UpdateState and on deactivation, so a request is acted
        /// on at most once and never carries into a later activation.
        /// </summary>
        private bool userRequestFire;

        public SoccerBall BallToLaunch { get; set; }

        protected override Optional<SoccerBall> Ball
        {
            get { return new Optional<SoccerBall>(BallToLaunch); }
        }

        #region Override

        public override void OnActivate(Launcher launcher)
        {
            base.OnActivate(launcher);
        }

        public override void OnDeactivate(Launcher launcher)
        {
            base.OnDeactivate(launcher);
            userRequestFire = false;
        }

        public override void UpdateState(Launcher launcher)
        {
            ManualFire(launcher);
        }

        private void ManualFire(Launcher launcher)
        {
            // A press made within half a second of the info panel being shown is dropped rather
            // than firing.
            if (userRequestFire && launcher.IsLauncherUseable && !infoPanel.WasShownInTimeInterval(0.5f))
            {
                userRequestFire = false;
                launcher.FireState(BallToLaunch);

                MinigameGravitySounds.PlayProjectileFire(BallToLaunch.transform.position);
            }
            else
            {
                userRequestFire = false;
            }
        }

        #endregion Override

        private void Awake()
        {
            interaction.OnInput += OnInput;
        }

        private void OnInput(InteractionInfo interactionInfo)
        {
            // Input whose frame carries a ThisFrameBest value is not taken as a fire request.
            if (interactionInfo.ThisFrameBest.HasValue)
                return;

            userRequestFire = true;
        }
    }
}
