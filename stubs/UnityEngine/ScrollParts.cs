// Stand-in for the Unity engine's MissingComponentException, Scrollbar.size and the scroll and
// pointer down/up handler interfaces. The handle size is kept only; nothing is drawn.
using System;

namespace UnityEngine
{
    public class MissingComponentException : Exception
    {
        public MissingComponentException(string aMessage) : base(aMessage)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public partial class Scrollbar
    {
        private float m_Size = 0.2f;

        /// <summary>The handle's share of the bar, 0 to 1.</summary>
        public float size
        {
            get { return m_Size; }
            set { m_Size = Mathf.Clamp01(value); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IScrollHandler : IEventSystemHandler
    {
        void OnScroll(PointerEventData aEventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData aEventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData aEventData);
    }
}
