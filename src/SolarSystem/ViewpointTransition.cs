/*
 * Value record of a viewpoint switch: start, intermediate and end viewpoints, elapsed time and
 * fade periods. As a struct, it is copied on assignment and when passed.
 */
namespace SolarSystem
{
    public struct ViewpointTransition
    {
        public Viewpoint startViewpoint;
        public Viewpoint transitionViewpoint;
        public Viewpoint endViewpoint;

        public float timeSinceStart;

        public float fadeOutPeriod;
        public float fadeInPeriod;

        public bool IsValid
        {
            get { return startViewpoint != null && transitionViewpoint != null && endViewpoint != null; }
        }

        /// <summary>
        /// Uses one viewpoint for all three roles, leaving time and fades at zero.
        /// </summary>
        public static ViewpointTransition InstantTransition(Viewpoint viewpoint)
        {
            return new ViewpointTransition()
                            {
                                startViewpoint = viewpoint,
                                transitionViewpoint = viewpoint,
                                endViewpoint = viewpoint
                            };
        }
    }
}
