/*
 * Contract for the component that moves content: it takes drag deltas and drag end, reports its
 * scroll anchor, and scrolls or clamps, either immediately or not.
 */
using UnityEngine;
namespace BelmeZa
{
    public interface IVirtualScrollerController : IVirtualScrollListComponent
    {
        void OnDrag(Vector2 aDelta);

        void OnEndDrag();

        VirtualScrollListEnum.EScrollTo CurrentScrollAnchor { get; }

        void ClampInBounds(bool aImmediate);

        /// <summary>
        /// This overload targets a named anchor, while the next one targets an explicit position.
        /// </summary>
        void ScrollTo(bool aImmediate, VirtualScrollListEnum.EScrollTo aPosition);

        void ScrollTo(bool aImmediate, Vector3 aPosition);
    }

}
