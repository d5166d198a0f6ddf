/*
 * A list entry pairs an RData value with the payload object that item records return as Data.
 */
namespace BelmeZa
{
    public interface IVirtualScrollEntry
    {
        RData RData { get; }
        object Data { get; }
    }
}
