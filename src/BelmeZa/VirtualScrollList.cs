/*
 * Unity component that serves as the list's public entry point. Awake finds the config on the same
 * GameObject and checks that the required parts exist. It then initializes the optional scrollbar
 * and mouse wheel, followed by the controller, viewport, item container and scroller, and finally
 * raises Ready. Each list operation is forwarded to the controller, which is fetched from the
 * config on every access.
 */
using System;
using JetBrains.Annotations;

namespace BelmeZa
{
    public class VirtualScrollList : UnityBehaviour, IVirtualScrollList
    {
        /// <summary>
        /// Assigned in Awake. Every forwarding member reads the controller through this field, so
        /// calls made before Awake throw NullReferenceException.
        /// </summary>
        [UsedImplicitly] private IVirtualScrollListConfig m_Config;
        
        /// <summary>
        /// Raised only at the end of Awake. Code that subscribes later should check IsReady instead
        /// of waiting for this event.
        /// </summary>
        public event Action<IVirtualScrollList> Ready;
        
        protected virtual IVirtualScrollListController ScrollList
        {
            get {
                // The config caches the controller once it is found, so this lookup is cheap after
                // the first success. A missing controller throws here rather than returning null.
                IVirtualScrollListController controller = m_Config.ScrollList<IVirtualScrollListController>();
                if (controller == null)
                {
                    throw new NullReferenceException(string.Format("{0}::ScrollList getter -- Couldn't find IVirtualScrollListController. Check it is set on the functionalities GameObject and the GameObejct is linked in the config.", GetType()));
                }
                return controller;
            }
        }

        /// <summary>
        /// Becomes true only after the Init of every part has run in Awake.
        /// </summary>
        public virtual bool IsReady { get; protected set; }
        
        public virtual UnityEngine.Coroutine PreloadRData(System.Collections.Generic.List<RData> aAvailableRData)
        {
            return ScrollList.PreloadRData(aAvailableRData);
        }

        public virtual void AddItem(IVirtualScrollEntry aModel)
        {
            ScrollList.AddItem(aModel);
        }

        public virtual void AddItemAt(IVirtualScrollEntry aModel, int aIndex)
        {
            ScrollList.AddItemAt(aModel, aIndex);
        }

        public virtual void RemoveItem(IVirtualScrollEntry aModel)
        {
            ScrollList.RemoveItem(aModel);
        }

        public virtual void RemoveItemAt(int aIndex)
        {
            ScrollList.RemoveItemAt(aIndex);
        }

        /// <summary>
        /// The cast routes the call through the controller's IVirtualScrollList overload, as in the
        /// next two methods. The controller must therefore implement that interface, or the cast
        /// throws InvalidCastException.
        /// </summary>
        public virtual void ScrollTo(int aIndex)
        {
            ((IVirtualScrollList) ScrollList).ScrollTo(aIndex);
        }

        public virtual void ScrollTo(IVirtualScrollEntry aModel)
        {
            ((IVirtualScrollList) ScrollList).ScrollTo(aModel);
        }

        public virtual void ScrollTo(float aPosition)
        {
            ((IVirtualScrollList) ScrollList).ScrollTo(aPosition);
        }

        public virtual void ScrollToPercent(float aPercent)
        {
            ScrollList.ScrollToPercent(aPercent);
        }

        public virtual void ScrollToObject(object aObject)
        {
            ScrollList.ScrollToObject(aObject);
        }

        public virtual UnityEngine.Vector2 VirtualSize
        {
            get
            {
                return ScrollList.VirtualSize;
            }
        }

        public virtual int Count
        {
            get
            {
                return ScrollList.Count;
            }
        }

        public virtual int BeginIndex
        {
            get
            {
                return ScrollList.BeginIndex;
            }
        }

        public virtual int MidIndex
        {
            get
            {
                return ScrollList.MidIndex;
            }
        }

        public virtual int EndIndex
        {
            get
            {
                return ScrollList.EndIndex;
            }
        }

        /// <summary>
        /// Checks run in order: config, controller, viewport, item container, scroller. Each
        /// failure deactivates the GameObject before throwing, so a misconfigured list is hidden.
        /// </summary>
        protected virtual void Awake()
        {
            // The Type overload of GetComponent is used so that an interface type can be looked
            // up.
            m_Config = (IVirtualScrollListConfig) GetComponent(typeof(IVirtualScrollListConfig));
            if (m_Config == null)
            {
                gameObject.SetActive(false);
                throw new NullReferenceException(string.Format("{2}::Awake() -- Couldn't find ScrollList configuration attached to prefab {0}. You need a component implementing the {1} interface at the same level than the scroll list component", this.gameObject, typeof(IVirtualScrollListConfig), typeof(VirtualScrollList)));
            }
            if (m_Config.ScrollList<IVirtualScrollListController>() == null)
            {
                gameObject.SetActive(false);
                throw new NullReferenceException(string.Format("{2}::Awake() -- Couldn't find ScrollList. Either it's not assigned in configuration on prefab {0}, or it's not implementing the {1} interface.", this.gameObject, typeof(IVirtualScrollListController), typeof(VirtualScrollList)));
            }
            if (m_Config.ViewPort<IScrollListViewport>() == null)
            {
                gameObject.SetActive(false);
                throw new NullReferenceException(string.Format("{2}::Awake() -- Couldn't find Viewport. Either it's not assigned in configuration on prefab {0}, or it's not implementing the {1} interface.", this.gameObject, typeof(IScrollListViewport), typeof(VirtualScrollList)));
            }
            if (m_Config.ItemContainer<IVirtualScrollListItemContainer>() == null)
            {
                gameObject.SetActive(false);
                throw new NullReferenceException(string.Format("{2}::Awake() -- Couldn't find ItemContainer. Either it's not assigned in configuration on prefab {0}, or it's not implementing the {1} interface.", this.gameObject, typeof(IVirtualScrollListItemContainer), typeof(VirtualScrollList)));
            }
            if (m_Config.Scroller<IVirtualScrollerController>() == null)
            {
                gameObject.SetActive(false);
                throw new NullReferenceException(string.Format("{2}::Awake() -- Couldn't find Scroller. Either it's not assigned in configuration on prefab {0}, or it's not implementing the {1} interface.", this.gameObject, typeof(IVirtualScrollerController), typeof(VirtualScrollList)));
            }
            // Scrollbar and mouse wheel are optional. The config returns null for them when their
            // Use flag is off or no component is found, and they are initialized before the
            // required parts.
            if (m_Config.Scrollbar<IVirtualScrollbar>() != null)
                m_Config.Scrollbar<IVirtualScrollbar>().Init(m_Config);
            if (m_Config.MouseWheelController<IMouseWheelController>() != null)
                m_Config.MouseWheelController<IMouseWheelController>().Init(m_Config);
            // The required parts are initialized in this order, so reordering these calls changes
            // which parts are already set up when each Init runs.
            m_Config.ScrollList<IVirtualScrollListController>().Init(m_Config);
            m_Config.ViewPort<IScrollListViewport>().Init(m_Config);
            m_Config.ItemContainer<IVirtualScrollListItemContainer>().Init(m_Config);
            m_Config.Scroller<IVirtualScrollerController>().Init(m_Config);
            // IsReady is set before Ready fires, so handlers already see a ready list.
            IsReady = true;
            if (Ready != null)
                Ready(this);
        }
    }
}
