/*
 * Scrollbar contract: raises Scroll with a float value and accepts the content size and handle
 * value.
 */
using System;
namespace BelmeZa
{
    public interface IVirtualScrollbar : IVirtualScrollListComponent
    {
        bool IsScrolling { get; }

        event Action<float> Scroll;

        void SetContentSize(float aSize);

        void SetHandleValue(float aValue);
    }
}
