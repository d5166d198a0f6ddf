/*
 * Tracks whether the pointer is over this UI element through the EventSystem enter and exit
 * callbacks.
 */
using UnityEngine.EventSystems;

namespace Crosshair
{
    public class CrosshairUiHover : BelmeZa.UnityBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private bool isHovered;

        public bool IsHovered
        {
            get { return isHovered; }
            private set { isHovered = value; }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            IsHovered = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            IsHovered = false;
        }

        private void OnDisable()
        {
            // Cleared on disable, so a disabled element never keeps reporting itself as hovered.
            IsHovered = false;
        }
    }
}
