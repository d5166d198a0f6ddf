/*
 * Base wrapper around a Unity UI Scrollbar for the virtual list. Init finds the Scrollbar on the
 * same GameObject, listens to its onValueChanged, and applies visibility and handle size once.
 * User-driven value changes are raised again as the Scroll event. SetHandleValue moves the handle
 * from code without raising Scroll. SetContentSize stores the content length and, when the config
 * allows it, runs the subclass-defined visibility and handle-size updates again. Drag and pointer
 * callbacks keep IsScrolling set while the user presses or drags the bar.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BelmeZa
{
    public abstract class AbstractVirtualScrollbar : UnityBehaviour, IVirtualScrollbar, IVirtualScrollListComponent,
        IBeginDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Pointer down and begin drag both set IsScrolling, and pointer up and end drag both clear
        /// it, so the flag stays true from press to release.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData aEventData) { IsScrolling = true; }

        public virtual void OnEndDrag(PointerEventData aEventData) { IsScrolling = false; }

        public virtual void OnPointerDown(PointerEventData aEventData) { IsScrolling = true; }

        public virtual void OnPointerUp(PointerEventData aEventData) { IsScrolling = false; }

        #region Event handling

        public event Action<float> Scroll;

        #endregion

        #region Fields

        protected bool m_BypassNextScroll;
        protected IVirtualScrollListConfig m_Config;
        protected float m_ContentSize;
        protected Scrollbar m_ScrollBar;
        protected RectTransform m_ScrollBarTransform;

        #region Properties

        protected virtual float Height { get { return m_ScrollBarTransform.rect.height; } }
        protected virtual float Width { get { return m_ScrollBarTransform.rect.width; } }
        public virtual bool IsScrolling { get; private set; }

        #endregion

        #endregion

        #region Public methods

        public virtual void Init(IVirtualScrollListConfig aConfig)
        {
            m_Config = aConfig;
            // Init must run before SetHandleValue or SetContentSize, which use the fields set
            // here. If this GameObject has no Scrollbar, the next line throws.
            m_ScrollBar = GetComponent<Scrollbar>();
            m_ScrollBar.onValueChanged.AddListener(OnScrollChanged);
            m_ScrollBarTransform = (RectTransform)m_ScrollBar.transform;

            UpdateVisibility();
            UpdateHandleSize();
        }

        public virtual void SetHandleValue(float aValue)
        {
            // Setting value from code raises onValueChanged; the flag drops that one callback so a
            // programmatic move is not sent back out as user scroll. An unchanged value raises no
            // callback, so the flag is cleared after, or it would drop the user's next scroll.
            m_BypassNextScroll = true;
            m_ScrollBar.value = aValue;
            m_BypassNextScroll = false;
        }

        #endregion

        #region Internal methods

        public virtual void SetContentSize(float aSize)
        {
            m_ContentSize = aSize;

            if (m_Config.AutoHideScrollbar) UpdateVisibility();
            // Each update runs only when its config switch is on, while Init runs both without
            // checking.
            if (m_Config.AutoScaleHandle) UpdateHandleSize();
        }

        protected abstract void UpdateHandleSize();

        protected abstract void UpdateVisibility();

        #endregion

        #region Event handling

        protected override void OnDestroy()
        {
            if (m_ScrollBar) {
                m_ScrollBar.onValueChanged.RemoveListener(OnScrollChanged);
                m_ScrollBar = null;
            }

            // Clears every Scroll subscriber so none stays referenced by a destroyed bar.
            Scroll = null;
            base.OnDestroy();
        }

        protected virtual void OnScrollChanged(float aValue)
        {
            if (m_BypassNextScroll) {
                m_BypassNextScroll = false;
                return;
            }

            Action<float> tmp = Scroll;
            if (tmp != null) tmp(aValue);
        }

        #endregion
    }
}
