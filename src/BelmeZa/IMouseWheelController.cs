/*
 * Contract for an optional input component that reports wheel scroll deltas as a Vector2 through
 * its Scroll event.
 */
using System;
using UnityEngine;

namespace BelmeZa
{
    public interface IMouseWheelController : IVirtualScrollListComponent
    {
        event Action<Vector2> Scroll;
    }
}
