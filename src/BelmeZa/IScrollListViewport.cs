/*
 * Contract for the list's visible window. It exposes the window's edge coordinates, size and
 * center, plus a readiness flag and a Ready event.
 */
using System;
using UnityEngine;

namespace BelmeZa
{
    public interface IScrollListViewport : IVirtualScrollListComponent
    {
        bool IsReady { get; }
        float Top { get; }
        float Bottom { get; }
        float Left { get; }
        float Right { get; }
        float Height { get; }
        float Width { get; }
        Vector2 Center { get; }

        event Action Ready;
    }
}
