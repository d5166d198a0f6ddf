/*
 * Base for a group of debug visuals that can be shown, hidden, cleared and iterated per object.
 */
using System;
using UnityEngine;

public abstract class VisualLogCategory
{
    public abstract void Show();
    public abstract void Hide();
    public abstract void Flush();

    public abstract void ForeachVisualLogObject(Action<VisualLogObject> action);
}
