/// <summary>
/// Which launch-sequence stage is current; the pads read it to know when they can be selected.
/// </summary>
public enum GameMode
{
    INTRO,
    START_ENGINE,
    TAKEOFF,
    REMOVE_BOOSTER
}
