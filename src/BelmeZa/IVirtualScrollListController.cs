using System.Collections.Generic;
using UnityEngine;

namespace BelmeZa
{
    /// <summary>
    /// The list logic behind the VirtualScrollList facade: holds the entries and decides which are
    /// shown.
    /// </summary>
    public interface IVirtualScrollListController : IVirtualScrollListComponent
    {
        Vector2 VirtualSize { get; }
        int Count { get; }
        int BeginIndex { get; }
        int MidIndex { get; }
        int EndIndex { get; }

        Coroutine PreloadRData(List<RData> aAvailableRData);
        void AddItem(IVirtualScrollEntry aModel);
        void AddItemAt(IVirtualScrollEntry aModel, int aIndex);
        void RemoveItem(IVirtualScrollEntry aModel);
        void RemoveItemAt(int aIndex);
        void ScrollToPercent(float aPercent);
        void ScrollToObject(object aObject);
    }
}
