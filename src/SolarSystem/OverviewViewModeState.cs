/*
 * View mode state for the overview. Orbit drawers, planet highlights and the overview flag are
 * always on, and settings come from each body's overview settings, ignoring the current body and
 * the viewer.
 */
using BelmeZa;

namespace SolarSystem
{
    public class OverviewViewModeState : ViewModeState
    {
        #region Public Properties

        public bool IsOrbitDrawersVisible
        {
            get { return true; }
        }

        public bool IsPlanetHighlightVisible
        {
            get { return true; }
        }

        public bool IsOverview
        {
            get { return true; }
        }

        #endregion

        #region Public methods

        public PerViewModeSettings SelectSettings(CelestialBody currentBody, CelestialBodySettings settings, SolarSystemViewer solarSystemViewer)
        {
            return settings.OverviewSettings;
        }  
        #endregion
    }
}
