/// <summary>
/// Mode of a launch-sequence stage. The order counts: modes before FEEDBACK are the playing ones
/// (pads selectable, arrow shown), and the reticle is updated up to IN_GAME or MOVIE_PLAYING.
/// </summary>
public enum ModeState
{
    ENTRANCE,
    PRESENTATION,
    SHOWING_TUTORIAL,
    LEARN_SEQUENCE,
    ENTER_SEQUENCE,
    IN_GAME,
    FEEDBACK,
    MOVIE_PLAYING,
    IDLE,
    NONE
}
