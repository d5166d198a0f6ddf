/*
 * On the first update where the launcher is usable, creates a new ball from the prefab at the
 * spawn point and hands it to the free-look state. While the launcher is unusable, it waits and
 * creates nothing.
 */
using UnityEngine;

namespace MinigameGravity
{
    public class LauncherReloadState : LauncherState
    {
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Transform spawnTransform;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private SoccerBall soccerBallPrefab;

        /// <summary>
        /// Last ball created here, exposed as Ball so the base class can destroy it when the
        /// minigame ends.
        /// </summary>
        private SoccerBall instantiatedBall;

        protected override Optional<SoccerBall> Ball
        {
            get { return new Optional<SoccerBall>(instantiatedBall); }
        }

        public override void OnActivate(Launcher launcher)
        {
        }

        public override void UpdateState(Launcher launcher)
        {
            if (launcher.IsLauncherUseable)
            {
                instantiatedBall = soccerBallPrefab.Instantiate();
                // Position is set both before and after Spawn, so the ball ends at the spawn point
                // whatever Spawn does to it.
                instantiatedBall.transform.position = spawnTransform.position;
                instantiatedBall.Spawn(spawnTransform);
                instantiatedBall.transform.position = spawnTransform.position;
                launcher.FreeLookState(instantiatedBall);
            }
        }
    }
}
