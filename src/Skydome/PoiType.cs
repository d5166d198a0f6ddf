namespace Skydome
{
    /// <summary>
    /// Kind of sky object a point of interest marks; a palette maps each kind to its icon.
    /// </summary>
    public enum PoiType
    {
        Galaxy,
        Nebula
    }

    /// <summary>
    /// Icon set the point-of-interest adapter draws with.
    /// </summary>
    public enum PoiPaletteType
    {
        Default
    }
}
