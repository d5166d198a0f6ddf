/*
 * Contract for an on-screen item view. VirtualScrollItemInfo.SetTarget hands the view its layout
 * record through UnPool, and the item container reparents the view and positions it.
 */
using UnityEngine;

namespace BelmeZa
{
    public interface IVirtualScrollItem
    {
        Vector2 Size { get; }
        bool IsDraggable { get; }
        IVirtualScrollItemInfo Info { get; }

        void UpdatePosition(Vector2 aPosition);
        void Pool();
        void UnPool(IVirtualScrollItemInfo aInfo);
        void SetParent(Transform aParent);
        Transform transform { get; }
    }
}
