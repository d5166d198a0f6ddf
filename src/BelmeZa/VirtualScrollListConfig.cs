/*
 * Inspector-set configuration for one virtual scroll list, passed to each part's Init. Public
 * fields hold tuning values and GameObject links. The generic accessors look up the controller,
 * viewport, item container and scroller on the functionalities container, and the scrollbar and
 * mouse wheel on their own objects, caching each non-null result. Canvas, CanvasScaler and
 * ScrollMultiplier derive screen scaling from the linked canvas transform.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BelmeZa
{
    public class VirtualScrollListConfig : UnityBehaviour, IVirtualScrollListConfig
    {
        /// <summary>
        /// Unity serializes these public fields and edits them in the Inspector; the initializers
        /// are only defaults for new components.
        /// </summary>
        public bool m_AutoHideScrollbar = true;
        public bool m_AutoScaleHandle = true;
        public Canvas m_Canvas;
        public CanvasScaler m_CanvasScaler;
        public RectTransform m_CanvasTransform;
        public VirtualScrollListEnum.EFillDirection m_FillDirection;
        /// <summary>
        /// Object searched by the ScrollList, ViewPort, ItemContainer and Scroller accessors.
        /// </summary>
        public GameObject m_FunctionalitiesContainer;
        /// <summary>
        /// Lazily filled caches for the generic accessors, cleared in OnDestroy.
        /// </summary>
        private IVirtualScrollListItemContainer m_IItemContainer;
        private IMouseWheelController m_IMouseWheel;
        private IVirtualScrollbar m_IScrollbar;
        private IVirtualScrollerController m_IScroller;
        private IVirtualScrollListController m_IScrollList;
        private IScrollListViewport m_IViewport;
        public GameObject m_Mask;
        public GameObject m_MouseWheelController;
        public int m_MaxDisplayCount = 10;
        public float m_MinHandleSize = 0.1f;
        public float m_MomentumDecay = 5f;
        public float m_MomentumVelocity = 35f;
        public float m_MouseWheelSensitivity = 100f;
        public float m_OutOfBoundsTolerance = 3f;
        public float m_ItemPadding;
        public float m_PaddingBottom;
        public float m_PaddingLeft;
        public float m_PaddingRight;
        public float m_PaddingTop;
        public float m_ScrollSpeed = 1f;
        public GameObject m_Scrollbar;
        public bool m_UseMouseWheel;
        public bool m_UseScrollbar;

        /// <summary>
        /// Runs the base teardown first, then drops the stored component and canvas references.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            m_CanvasScaler = null;
            m_Canvas = null;
            m_Scrollbar = null;
            m_MouseWheelController = null;
            m_CanvasTransform = null;
            m_FunctionalitiesContainer = null;
            m_IItemContainer = null;
            m_IMouseWheel = null;
            m_IScrollbar = null;
            m_IScroller = null;
            m_IScrollList = null;
            m_IViewport = null;
        }

        /// <summary>
        /// A null lookup is not cached, so the search repeats on each call until the component
        /// exists. Once cached, the stored instance is cast to the requested T. ViewPort,
        /// ItemContainer and Scroller follow the same pattern.
        /// </summary>
        public virtual T ScrollList<T>()
            where T : class, IVirtualScrollListController
        {
            if (m_IScrollList != null)
                return (T) m_IScrollList;
            m_IScrollList = (IVirtualScrollListController) Get<T>(m_FunctionalitiesContainer);
            return (T) m_IScrollList;
        }

        public virtual T ViewPort<T>()
            where T : class, IScrollListViewport
        {
            if (m_IViewport != null)
                return (T) m_IViewport;
            m_IViewport = (IScrollListViewport) Get<T>(m_FunctionalitiesContainer);
            return (T) m_IViewport;
        }

        public virtual T ItemContainer<T>()
            where T : class, IVirtualScrollListItemContainer
        {
            if (m_IItemContainer != null)
                return (T) m_IItemContainer;
            m_IItemContainer = (IVirtualScrollListItemContainer) Get<T>(m_FunctionalitiesContainer);
            return (T) m_IItemContainer;
        }

        public virtual T Scroller<T>()
            where T : class, IVirtualScrollerController
        {
            if (m_IScroller != null)
                return (T) m_IScroller;
            m_IScroller = (IVirtualScrollerController) Get<T>(m_FunctionalitiesContainer);
            return (T) m_IScroller;
        }

        /// <summary>
        /// The Use flag is checked before the cache, so turning the flag off makes this return null
        /// even after a component was found.
        /// </summary>
        public virtual T MouseWheelController<T>()
            where T : class, IMouseWheelController
        {
            if (!m_UseMouseWheel)
                return null;
            if (m_IMouseWheel != null)
                return (T) m_IMouseWheel;
            m_IMouseWheel = (IMouseWheelController) Get<T>(m_MouseWheelController);
            return (T) m_IMouseWheel;
        }

        /// <summary>
        /// Uses the same flag-then-cache order as MouseWheelController, searching the scrollbar
        /// object.
        /// </summary>
        public virtual T Scrollbar<T>()
            where T : class, IVirtualScrollbar
        {
            if (!m_UseScrollbar)
                return null;
            if (m_IScrollbar != null)
                return (T) m_IScrollbar;
            m_IScrollbar = (IVirtualScrollbar) Get<T>(m_Scrollbar);
            return (T) m_IScrollbar;
        }

        [System.Obsolete("Renamed to 'Scale'.")]
        public virtual Vector3 CanvasScale
        {
            get
            {
                return Scale;
            }
        }

        /// <summary>
        /// Reads the canvas transform's local scale on each call; nothing is cached.
        /// </summary>
        public virtual Vector3 Scale
        {
            get
            {
                return m_CanvasTransform.localScale;
            }
        }

        /// <summary>
        /// When no Canvas is assigned, fetches and keeps the canvas transform's Canvas component.
        /// Throws when the transform is unset or has no Canvas.
        /// </summary>
        public Canvas Canvas
        {
            get
            {
                if (m_CanvasTransform == null)
                    throw new System.NullReferenceException("VirtualScrollListConfig::Canvas -- Failed to get Canvas.");
                if (m_Canvas == null)
                    m_Canvas = m_CanvasTransform.GetComponent<Canvas>();
                if (m_Canvas == null)
                    throw new System.NullReferenceException("VirtualScrollListConfig::Canvas -- Failed to get Canvas.");
                return m_Canvas;
            }
        }

        /// <summary>
        /// Same lazy fill and failure rules as Canvas, applied to the CanvasScaler.
        /// </summary>
        public CanvasScaler CanvasScaler
        {
            get
            {
                if (m_CanvasTransform == null)
                    throw new System.NullReferenceException("VirtualScrollListConfig::CanvasScaler -- Failed to get CanvasScaler.");
                if (m_CanvasScaler == null)
                    m_CanvasScaler = m_CanvasTransform.GetComponent<CanvasScaler>();
                if (m_CanvasScaler == null)
                    throw new System.NullReferenceException("VirtualScrollListConfig::CanvasScaler -- Failed to get CanvasScaler.");
                return m_CanvasScaler;
            }
        }

        /// <summary>
        /// Each axis divides the scaler's reference resolution by the screen size, and the two
        /// ratios are blended linearly by matchWidthOrHeight. Example: reference 1080x1920 on a
        /// 1080x2400 screen with match 0.5 gives ratios 1 and 0.8, and a result of (0.9, 0.9).
        /// </summary>
        public Vector2 ScrollMultiplier
        {
            get
            {
                CanvasScaler cs = CanvasScaler;
                Vector2 refResolution = cs.referenceResolution;
                float matchWidthOrHeight = cs.matchWidthOrHeight;
                Vector3 logWidth = new Vector3(refResolution.x / Screen.width, refResolution.y / Screen.height, 0f);
                float logWidthLogHeightLerp = (1f - matchWidthOrHeight) * logWidth.x + matchWidthOrHeight * logWidth.y;
                // Both axes get the same blended factor. The Vector3 is narrowed to a Vector2 on
                // return, which drops z.
                logWidth = new Vector3(logWidthLogHeightLerp, logWidthLogHeightLerp, 0f);
                return logWidth;
            }
        }

        /// <summary>
        /// Goes through the Canvas accessor, so it throws under the same conditions.
        /// </summary>
        public virtual Camera Camera
        {
            get
            {
                return Canvas.worldCamera;
            }
        }

        public virtual bool AutoHideScrollbar
        {
            get
            {
                return m_AutoHideScrollbar;
            }
        }

        public virtual bool AutoScaleHandle
        {
            get
            {
                return m_AutoScaleHandle;
            }
        }

        public virtual float MinHandleSize
        {
            get
            {
                return m_MinHandleSize;
            }
        }

        public virtual int MaxDisplayCount
        {
            get
            {
                return m_MaxDisplayCount;
            }
        }

        public virtual VirtualScrollListEnum.EFillDirection FillDirection
        {
            get
            {
                return m_FillDirection;
            }
        }

        public virtual float PaddingTop
        {
            get
            {
                return m_PaddingTop;
            }
        }

        public virtual float PaddingBottom
        {
            get
            {
                return m_PaddingBottom;
            }
        }

        public virtual float PaddingLeft
        {
            get
            {
                return m_PaddingLeft;
            }
        }

        public virtual float PaddingRight
        {
            get
            {
                return m_PaddingRight;
            }
        }

        public virtual float OutOfBoundsTolerance
        {
            get
            {
                return m_OutOfBoundsTolerance;
            }
        }

        public virtual float MomentumDecay
        {
            get
            {
                return m_MomentumDecay;
            }
        }

        public virtual float MomentumVelocity
        {
            get
            {
                return m_MomentumVelocity;
            }
        }

        public  float PaddingBetweenItems
        {
            get
            {
                return m_ItemPadding;
            }
        }

        public virtual float ScrollSpeed
        {
            get
            {
                return m_ScrollSpeed;
            }
        }

        public virtual float MouseWheelSensitivity
        {
            get
            {
                return m_MouseWheelSensitivity;
            }
        }

        /// <summary>
        /// Null when no mask is linked. The item container parents its Container object to this
        /// transform.
        /// </summary>
        public virtual Transform MaskTransform
        {
            get
            {
                if (m_Mask != null)
                    return m_Mask.transform;
                return null;
            }
        }

        public virtual GameObject Mask
        {
            get
            {
                return m_Mask;
            }
        }

        public virtual bool UseScrollbar
        {
            get
            {
                return m_UseScrollbar;
            }
        }

        public virtual bool UseMouseWheel
        {
            get
            {
                return m_UseMouseWheel;
            }
        }

        /// <summary>
        /// Returns null for a missing GameObject. GetComponent(Type) plus an as-cast lets T be an
        /// interface and yields null when no component implements it.
        /// </summary>
        protected static T Get<T>(GameObject aGameObject)
            where T : class
        {
            if (aGameObject == null)
                return null;
            return (aGameObject.GetComponent(typeof(T)) as T);
        }
        /// <summary>
        /// Explicit implementation through which the config interface exposes the owning
        /// GameObject.
        /// </summary>
        GameObject IVirtualScrollListConfig.gameObject
        {
            get {
                return base.gameObject;
            }
        }
    }
}
