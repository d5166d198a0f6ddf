namespace Skydome
{
    /// <summary>
    /// The three layers of a constellation that its visibility configuration shows or hides.
    /// </summary>
    public enum ConstellationVisibilityType
    {
        Flares,
        Segments,
        Image
    }
}
