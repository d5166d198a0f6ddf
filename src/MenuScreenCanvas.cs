using System;
using UnityEngine;

public partial class MenuScreen
{
    /// <summary>
    /// Switches the Canvas that draws this screen (its own, else the nearest parent's) on or off, so a
    /// screen off-stage costs nothing to draw. With disableParentCanvasOnStart off, the screen leaves
    /// its canvas on.
    /// </summary>
    public virtual void setCanvasState(bool state)
    {
        if (!this.disableParentCanvasOnStart) return;
        Canvas canvas = this.GetComponentInParent<Canvas>();
        if (canvas) canvas.enabled = state;
    }
}
