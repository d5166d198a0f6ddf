namespace Crosshair
{
    public enum CrosshairType
    {
        Crosshair,
        CrosshairHover,
        Eye,
        PositiveFeedback,
        NegativeFeedback
    }

    public enum CrosshairPaletteType
    {
        Default
    }

    /// <summary>
    /// A crosshair type shown for Time seconds before the previous one comes back.
    /// </summary>
    public struct TemporaryCrosshair
    {
        public CrosshairType CrosshairType;

        public float Time;
    }

    /// <summary>
    /// What one source asks of the crosshair; a null member means the source has no opinion.
    /// </summary>
    public struct CrosshairState
    {
        public bool? IsCrosshairVisible;

        public CrosshairType? CrosshairType;

        public TemporaryCrosshair? TemporaryCrosshairType;
    }

    /// <summary>
    /// A scene component that the CrosshairAdapter asks each frame for its CrosshairState.
    /// </summary>
    public interface CrosshairVisibility
    {
        CrosshairState CrosshairState { get; }
    }
}
