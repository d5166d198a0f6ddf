/*
 * Describes a move between viewpoints through start, transition and end viewpoints, with fade
 * timing. InstantTransition sets all three to one viewpoint and leaves every timing field at zero.
 */
namespace Skydome
{
	public struct ViewpointTransition
	{
		public Viewpoint startViewpoint;
		public Viewpoint transitionViewpoint;
		public Viewpoint endViewpoint;

		public float timeSinceStart;
		public float fadeOutPeriod;
		public float fadeInPeriod;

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
