using UnityEngine;

namespace MinigameAlignment
{
    /// <summary>
    /// Something an AlignmentArrow can point at.
    /// </summary>
    public interface ArrowTarget
    {
        bool ShowArrow { get; }

        /// <summary>
        /// True to hide the arrow for this dot product between the arrow's plane normal and the
        /// direction to the target.
        /// </summary>
        bool CullWithDot(float dot);

        GameObject ArrowFollowObject { get; }
    }
}
