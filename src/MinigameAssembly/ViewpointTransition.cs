/*
 * Plain value record of one camera move: the start, transition and end viewpoints, the elapsed
 * time and the fade periods.
 */
namespace MinigameAssembly
{
    public struct ViewpointTransition
    {
        public Viewpoint startViewpoint;
        public Viewpoint transitionViewpoint;
        public Viewpoint endViewpoint;

        public float timeSinceStart;
        public float fadeOutPeriod;
        public float fadeInPeriod;

        /// <summary>
        /// Start, transition and end are all the same viewpoint and every time field stays zero,
        /// which gives a switch with no movement.
        /// </summary>
        public static ViewpointTransition InstantTransition(Viewpoint viewpoint)
        {
            return new ViewpointTransition
            {
                startViewpoint = viewpoint,
                transitionViewpoint = viewpoint,
                endViewpoint = viewpoint
            };
        }
    }
}
