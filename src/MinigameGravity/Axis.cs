namespace MinigameGravity
{
    /// <summary>
    /// A rotation or vector axis.
    /// </summary>
    public enum Axis
    {
        X,
        Y,
        Z
    }
}
