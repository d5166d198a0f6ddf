/*
 * Base for launcher parts moved through UpdatePiece; the default does nothing.
 */
using BelmeZa;

namespace MinigameGravity
{
    public abstract class LauncherPiece : BelmeZa.UnityBehaviour
    {
        public virtual void UpdatePiece(Launcher launcher)
        {
        }
    }
}
