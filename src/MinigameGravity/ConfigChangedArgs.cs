namespace MinigameGravity
{
    /// <summary>
    /// Raised by MinigameConfig when a planet's configuration has been applied.
    /// </summary>
    public class ConfigChangedArgs
    {
        public PerPlanetConfiguration Config;
    }
}
