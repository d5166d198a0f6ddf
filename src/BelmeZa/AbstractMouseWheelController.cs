/*
 * Base for mouse-wheel input on the virtual list. Subclasses implement Unity's OnScroll and pass a
 * delta to DispatchScrollEvent, which raises Scroll. Init only stores the config for subclasses.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BelmeZa
{
    public abstract class AbstractMouseWheelController : UnityBehaviour, IMouseWheelController, IVirtualScrollListComponent, IScrollHandler
    {
        protected IVirtualScrollListConfig m_Config;

        public abstract void OnScroll(PointerEventData aEventData);

        public event Action<Vector2> Scroll;

        public virtual void Init(IVirtualScrollListConfig aConfig)
        {
            m_Config = aConfig;
        }

        protected virtual void DispatchScrollEvent(Vector2 aDelta)
        {
            // The local copy keeps the delegate from turning null between the check and the call.
            Action<Vector2> tmp = Scroll;
            if (tmp != null) tmp(aDelta);
        }
    }
}
