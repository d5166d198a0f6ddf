namespace SolarSystem
{
    /// <summary>
    /// One view mode of the solar system: what is drawn and which per-body settings apply.
    /// </summary>
    public interface ViewModeState
    {
        bool IsOrbitDrawersVisible { get; }

        bool IsPlanetHighlightVisible { get; }

        bool IsOverview { get; }

        PerViewModeSettings SelectSettings(CelestialBody currentBody, CelestialBodySettings settings, SolarSystemViewer solarSystemViewer);
    }
}
