namespace MinigameGravity
{
    /// <summary>
    /// Phases of a gravity cannon round, raised by Minigame.StateChanged.
    /// </summary>
    public enum MinigameGravityState
    {
        Start,
        WaitForFire,
        Firing,
        Observation,
        Loading
    }
}
