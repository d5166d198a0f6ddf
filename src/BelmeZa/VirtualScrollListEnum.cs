/*
 * Nested enums for the list's fill order, scroll axis, per-item display state and scroll targets.
 * Item records store EScrollItemInfoState as their State.
 */
namespace BelmeZa
{
    public class VirtualScrollListEnum
    {
        public enum EFillDirection
        {
            TopToBottom,
            BottomToTop,
            LeftToRight,
            RightToLeft
        }

        public enum EScrollDirection
        {
            Vertical,
            Horizontal
        }

        public enum EScrollItemInfoState
        {
            Hidden,
            Displayed,
            Loading
        }
        
        public enum EScrollTo
        {
            Top,
            Bottom,
            Left,
            Right,
            Custom
        }
    }
}
