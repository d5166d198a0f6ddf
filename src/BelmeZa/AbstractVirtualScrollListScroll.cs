namespace BelmeZa
{
    /// <summary>
    /// Scrolling half of the list: each axis turns an index, an offset or a percentage into a
    /// container position. Also the public list API the facade casts to.
    /// </summary>
    public abstract partial class AbstractVirtualScrollList<T> : IVirtualScrollList
    {
        public abstract void ScrollTo(int aIndex);

        public abstract void ScrollTo(float aPosition);

        public abstract void ScrollToPercent(float aPercent);
    }
}
