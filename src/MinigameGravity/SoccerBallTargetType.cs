namespace MinigameGravity
{
    /// <summary>
    /// Kind of object a soccer ball hit, read from the object's tag.
    /// </summary>
    public enum SoccerBallTargetType
    {
        Ground,
        Target,
        Unknown
    }
}
