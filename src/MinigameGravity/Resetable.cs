namespace MinigameGravity
{
    /// <summary>
    /// A scene object that Minigame.Reset puts back before a new round.
    /// </summary>
    public interface Resetable
    {
        void Reset();
    }
}
