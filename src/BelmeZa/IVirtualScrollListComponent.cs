/*
 * Common contract for list parts that VirtualScrollList.Awake initializes with the shared config.
 */
namespace BelmeZa
{
    public interface IVirtualScrollListComponent
    {
        void Init(IVirtualScrollListConfig aConfig);
    }
}
