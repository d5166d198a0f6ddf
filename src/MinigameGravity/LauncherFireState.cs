/*
 * Launches the ball handed over by the free-look state as soon as this state activates. It then
 * raises BallLaunched and moves the launcher to its wait-for-end-of-fire state with the same ball.
 * Per-frame updates do nothing.
 */
using UnityEngine;

namespace MinigameGravity
{
    public class LauncherFireState : LauncherState
    {
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Transform spawnTransform;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Transform releaseTransform;
        
        public SoccerBall BallToLaunch { get; set; }

        protected override Optional<SoccerBall> Ball
        {
            get { return new Optional<SoccerBall>(BallToLaunch); }
        }

        #region Override

        public override void OnActivate(Launcher launcher)
        {
            // The ball is launched first, then listeners hear of it, then control passes to the
            // waiting state.
            BallToLaunch.Launch(spawnTransform, releaseTransform, launcher.LaunchVelocity);
            BallLaunched(BallToLaunch);
            launcher.WaitEndFire(BallToLaunch);
        }

        public override void UpdateState(Launcher launcher)
        {
        }

        #endregion Override
    }
}
