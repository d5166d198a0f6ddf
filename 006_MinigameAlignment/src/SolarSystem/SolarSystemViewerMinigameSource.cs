namespace SolarSystem
{
    public partial class SolarSystemViewer
    {
        /// <summary>
        /// Static so it outlives a scene load; set before this scene starts and consumed once in
        /// Start.
        /// </summary>
        static PlanetType? minigameSource;

        public static void SetMinigameSource(PlanetType? planetType)
        {
            minigameSource = planetType;
        }
    }
}
