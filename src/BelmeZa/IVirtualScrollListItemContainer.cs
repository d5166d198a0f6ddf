using System;
using UnityEngine;
namespace BelmeZa
{
    /// <summary>
    /// Interface for VirtualScrollList item container.
    /// </summary>
    public interface IVirtualScrollListItemContainer : IVirtualScrollListComponent
    {
        float Top { get; }
        float Bottom { get; }
        float Right { get; }
        float Left { get; }

        /// <summary>
        /// Extent of the rows currently placed, as against Top to Left, which give the container's
        /// own edges.
        /// </summary>
        float CurrentTop { get; }
        float CurrentBottom { get; }
        float CurrentRight { get; }
        float CurrentLeft { get; }

        /// <summary>
        /// Limits set through SetMaxBounds; scrolling keeps the container between them.
        /// </summary>
        float MaxTop { get; }
        float MaxBottom { get; }
        float MaxRight { get; }
        float MaxLeft { get; }

        /// <summary>
        /// Raised when the allowed bounds change, so the scrollbar and scroller can resize or
        /// clamp.
        /// </summary>
        event Action BoundChanged;

        /// <summary>
        /// Raised after TranslateTo or Translate moves the container.
        /// </summary>
        event Action PositionChanged;

        /// <summary>
        /// Height of the item container.
        /// </summary>
        float Height { get; }

        /// <summary>
        /// Width of the item container.
        /// </summary>
        float Width { get; }

        /// <summary>
        /// Height of content.
        /// </summary>
        float MaxHeight { get; }

        /// <summary>
        /// Width of content.
        /// </summary>
        float MaxWidth { get; }

        /// <summary>
        /// First item of the list.
        /// </summary>
        IVirtualScrollItemInfo FirstItem { get; }

        /// <summary>
        /// Last item of the list.
        /// </summary>
        IVirtualScrollItemInfo LastItem { get; }

        /// <summary>
        /// Local position of the gameobject.
        /// </summary>
        Vector3 LocalPosition { get; }

        /// <summary>
        /// Translate to a specific position without animation and interpolation.
        /// </summary>
        /// <param name="aPosition">Expected position.</param>
        void TranslateTo(Vector3 aPosition);

        /// <summary>
        /// Translate item container using an specific value.
        /// </summary>
        /// <param name="aTranslation">Value for translating the item container.</param>
        void Translate(Vector3 aTranslation);

        /// <summary>
        /// Add a new child to the item container.
        /// </summary>
        /// <param name="aChild">New child item info.</param>
        void AddChild(IVirtualScrollItemInfo aChild);

        /// <summary>
        /// Remove a child from the item container.
        /// </summary>
        /// <param name="aChild">Child item info to remove.</param>
        void RemoveChild(IVirtualScrollItemInfo aChild);

        /// <summary>
        /// Recalculate the contents size.
        /// </summary>
        void InvalidateSize();

        /// <summary>
        /// Recalculate the current contents size.
        /// </summary>
        void InvalidateExtentItems();

        /// <summary>
        /// Set the allowed bounds for moving the item container.
        /// </summary>
        /// <param name="aMaxTop">Max distance from item container anchor to the viewport anchor for scrolling downwards.</param>
        /// <param name="aMaxBottom">Max distance from the item container anchor to the viewport halved height for scrolling upwards.</param>
        /// <param name="aMaxLeft">Max distance from the item container anchor to the viewport halved width for scrolling to the right.</param>
        /// <param name="aMaxRight">Max distance from the item container anchor to the viewport anchor for scrolling to the left.</param>
        void SetMaxBounds(float aMaxTop, float aMaxBottom, float aMaxLeft, float aMaxRight);

        /// <summary>
        /// Lower-case name matches the Unity component member, so a MonoBehaviour meets it without
        /// extra code.
        /// </summary>
        GameObject gameObject { get; }

    }

}
