/*
 * Holds the fired ball and returns the launcher to its reload state on the first update after that
 * ball reports it has been released.
 */
namespace MinigameGravity
{
    public class LauncherWaitEndFireState : LauncherState
    {
        public SoccerBall SoccerBallToWaitOn { get; set; }

        protected override Optional<SoccerBall> Ball
        {
            get { return new Optional<SoccerBall>(SoccerBallToWaitOn); }
        }

        public override void UpdateState(Launcher launcher)
        {
            if (SoccerBallToWaitOn.IsReleased)
            {
                launcher.ReloadState();
            }
        }
    }
}
