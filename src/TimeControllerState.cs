/// <summary>
/// Whether the time controller's speed choice applies (Enabled, the default) or time runs at
/// normal speed with its UI hidden (Disabled).
/// </summary>
public enum TimeControllerState
{
    Enabled,
    Disabled
}
