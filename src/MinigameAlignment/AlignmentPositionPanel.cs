/*
 * Subclasses PositionPanel within MinigameAlignment without adding any members.
 */
namespace MinigameAlignment
{
    public class AlignmentPositionPanel : PositionPanel
    {
    }
}
