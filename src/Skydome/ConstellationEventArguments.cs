namespace Skydome
{
    /// <summary>
    /// Sent with a constellation's hover events: the item that raised it and its data.
    /// </summary>
    public class ConstellationEventArguments
    {
        public ConstellationItem Item;
        public ConstellationData Data;
    }
}
