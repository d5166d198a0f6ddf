/*
 * Public surface of a virtual scroll list: adding and removing entries, several ways to scroll, an
 * item count, the BeginIndex to EndIndex range, and a Ready event. VirtualScrollList implements it
 * by forwarding the list operations to its configured controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelmeZa
{
    public interface IVirtualScrollList
    {
        event Action<IVirtualScrollList> Ready;

        bool IsReady { get; }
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
        void ScrollTo(int aIndex);
        void ScrollTo(IVirtualScrollEntry aModel);
        void ScrollTo(float aPosition);
        void ScrollToPercent(float aPercent);
        void ScrollToObject(object aObject);
    }
}
