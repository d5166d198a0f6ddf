/*
 * Subclasses Viewer without adding or overriding any member.
 */
using UnityEngine;

namespace MinigameGravity
{
    public class MinigameGravityViewer : Viewer
    {
    }
}
