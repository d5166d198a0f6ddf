/*
 * Contract for the layout record kept for each list entry, separate from any on-screen view. It
 * stores the entry, its index, its display state and a Rect whose position is the item's center,
 * and it derives the edges from that Rect. Init sets the entry and index, and SetTarget binds a
 * view. The Set and Update methods change the geometry, and SizeChanged and OnTargetSet let
 * listeners react to those changes.
 */
using System;
using UnityEngine;

namespace BelmeZa
{
    public interface IVirtualScrollItemInfo
    {
        object Data { get; }
        IVirtualScrollItem Target { get; }
        int Index { get; set; }
        VirtualScrollListEnum.EScrollItemInfoState State { get; set; }
        Rect Bounds { get; }
        IVirtualScrollEntry Entry { get; }
        Vector2 Size { get; }
        Vector2 Position { get; }
        float Width { get; }
        float HalfWidth { get; }
        float Height { get; }
        float HalfHeight { get; }
        float Left { get; }
        float Right { get; }
        float Top { get; }
        float Bottom { get; }

        event Action<int> SizeChanged;
        event Action<IVirtualScrollItemInfo> OnTargetSet;

        void Init(Vector2 aSize, IVirtualScrollEntry aEntry, int aIndex);
        void Init(IVirtualScrollEntry aEntry, int aIndex);
        void SetX(float aX);
        void SetY(float aY);
        void SetPosition(float aX, float aY);
        void UpdateSize(Vector2 aSize);
        void SetTarget(IVirtualScrollItem aTarget);
    }
}
