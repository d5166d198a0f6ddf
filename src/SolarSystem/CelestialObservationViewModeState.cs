/*
 * View mode state for observing bodies. Orbit drawers, planet highlight and overview are all off.
 * A body uses its selected observation settings when it shares a group with the body the viewer is
 * attached to, and its unselected observation settings otherwise.
 */
using JetBrains.Annotations;

namespace SolarSystem
{
	[UsedImplicitly]
	public class CelestialObservationViewModeState : ViewModeState 
	{
		public bool IsOrbitDrawersVisible
		{
			get { return false; }
		}

		public bool IsPlanetHighlightVisible
		{
			get { return false; }
		}

		public bool IsOverview
		{
			get { return false; }
		}

		public PerViewModeSettings SelectSettings(CelestialBody currentBody, CelestialBodySettings settings, SolarSystemViewer solarSystemViewer)
		{
			if (currentBody.IsInSameGroupAs(solarSystemViewer.AttachedCelestialBody))
			{
				return settings.SelectedObservationSettings;
			}

			return settings.UnselectedObservationSettings;
		}
	}
}
