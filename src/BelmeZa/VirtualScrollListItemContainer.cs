/*
 * Tracks the layout records of the list's items and moves the RectTransform that their views are
 * parented to. Init creates that transform under the mask. AddChild parents a record's view right
 * away or, if the record has no view yet, when its OnTargetSet fires. Extents are lazy: adding or
 * removing a child only sets flags, and the edge getters recompute from the children with the
 * lowest and highest Index. Moves raise PositionChanged, and changed max bounds raise
 * BoundChanged.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace BelmeZa
{
    public class VirtualScrollListItemContainer : UnityBehaviour, IVirtualScrollListItemContainer, IVirtualScrollListComponent
    {
        private Action m_OnBoundChanged;
        private Action m_OnPositionChanged;

        public event Action BoundChanged {
            add
            {
                m_OnBoundChanged = (Action) Delegate.Combine(m_OnBoundChanged, value);
            }
            remove
            {
                m_OnBoundChanged = (Action) Delegate.Remove(m_OnBoundChanged, value);
            }
        }

        public event Action PositionChanged {
            add{
                m_OnPositionChanged = (Action) Delegate.Combine(m_OnPositionChanged, value);
            }
            remove{
                m_OnPositionChanged = (Action) Delegate.Remove(m_OnPositionChanged, value);
            }
        }

        /// <summary>
        /// Cached extents in container-local space, valid only while m_InvalidSize is false.
        /// </summary>
        protected float m_Bottom;
        /// <summary>
        /// Null until Init, so every member that touches children needs Init to have run.
        /// </summary>
        [UsedImplicitly] protected List<IVirtualScrollItemInfo> m_Children;
        protected IVirtualScrollListConfig m_Config;
        protected RectTransform m_ContainerTransform;
        protected IVirtualScrollItemInfo m_FirstChild;
        protected float m_Height;
        /// <summary>
        /// Dirty flags set by the Invalidate methods; the getters rebuild the cached values while a
        /// flag is set.
        /// </summary>
        protected bool m_InvalidExtentChildren;
        protected bool m_InvalidSize;
        protected IVirtualScrollItemInfo m_LastChild;
        protected float m_Left;
        protected float m_Right;
        protected float m_Top;
        protected float m_Width;

        /// <summary>
        /// SetMaxBounds is the only writer of the four max values.
        /// </summary>
        public virtual float MaxTop
        {
            get;
            private set;
        }

        public virtual float MaxBottom
        {
            get;
            private set;
        }

        public virtual float MaxRight
        {
            get;
            private set;
        }

        public virtual float MaxLeft
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Each call creates a new Container object. If no mask is linked, SetParent(null) leaves
        /// it at the scene root. Position and scale are reset so that the Current edges equal the
        /// child extents plus this offset.
        /// </summary>
        public virtual void Init(IVirtualScrollListConfig aConfig)
        {
            m_Config = aConfig;
            m_Children = new List<IVirtualScrollItemInfo>();
            m_ContainerTransform = new GameObject("Container", typeof(RectTransform)).transform as RectTransform;
            m_ContainerTransform.SetParent(m_Config.MaskTransform);
            m_ContainerTransform.localPosition = Vector3.zero;
            m_ContainerTransform.localScale = Vector3.one;
        }

        /// <summary>
        /// Moves relative to the container's own axes. PositionChanged fires after every call, even
        /// for a zero translation.
        /// </summary>
        public virtual void Translate(Vector3 aTranslation)
        {
            m_ContainerTransform.Translate(aTranslation);
            if (m_OnPositionChanged != null)
                m_OnPositionChanged();
        }

        /// <summary>
        /// Sets the local position directly, then raises PositionChanged. VirtualScrollSpring
        /// drives the container through this method.
        /// </summary>
        public virtual void TranslateTo(Vector3 aPosition)
        {
            LocalPosition = aPosition;
            if (m_OnPositionChanged != null)
                m_OnPositionChanged();
        }

        /// <summary>
        /// Duplicates are not checked. A record without a view subscribes to OnTargetSet so its
        /// view is parented later, and both caches are invalidated because the extents may change.
        /// </summary>
        public virtual void AddChild(IVirtualScrollItemInfo aChild)
        {
            m_Children.Add(aChild);
            if (aChild.Target != null)
                AddChild_Internal(aChild);
            else
                aChild.OnTargetSet += AddChild_Internal;
            InvalidateSize();
            InvalidateExtentItems();
        }

        /// <summary>
        /// Cancels any pending parenting and drops the first matching record; the view, if any,
        /// keeps its current parent.
        /// </summary>
        public virtual void RemoveChild(IVirtualScrollItemInfo aChild)
        {
            aChild.OnTargetSet -= AddChild_Internal;
            m_Children.Remove(aChild);
            InvalidateSize();
            InvalidateExtentItems();
        }
        
        public virtual Vector3 LocalPosition
        {
            get{
                return m_ContainerTransform.localPosition;
            }
            protected set{
                m_ContainerTransform.localPosition = value;
            }
        }
        
        /// <summary>
        /// Returns 0 for no children without touching the caches; otherwise the extent is rebuilt
        /// once when invalid. Nothing here listens to a child's SizeChanged or moves, so whoever
        /// moves or resizes a child must call InvalidateSize.
        /// </summary>
        public virtual float Height
        {
            get{
                if (m_Children.Count == 0)
                    return 0f;
                if (m_InvalidSize)
                    RecalculateSize();
                return m_Height;
            }
        }

        /// <summary>
        /// Like Height, the measured child extent; 0 when there are no children.
        /// </summary>
        public virtual float Width
        {
            get{
                if (m_Children.Count == 0)
                    return 0f;
                if (m_InvalidSize)
                    RecalculateSize();
                return m_Width;
            }
        }

        /// <summary>
        /// Comes only from the values passed to SetMaxBounds, not from the children.
        /// </summary>
        public virtual float MaxHeight
        {
            get{
                return MaxTop - MaxBottom;
            }
        }

        public virtual float MaxWidth
        {
            get{
                return MaxRight - MaxLeft;
            }
        }

        public virtual float Top
        {
            get{
                if (m_Children.Count == 0)
                    return 0f;
                if (m_InvalidSize)
                    RecalculateSize();
                return m_Top;
            }
        }

        public virtual float Bottom
        {
            get{
                if (m_Children.Count == 0)
                    return 0f;
                if (m_InvalidSize)
                    RecalculateSize();
                return m_Bottom;
            }
        }

        public virtual float Right
        {
            get{
                if (m_Children.Count == 0)
                    return 0f;
                if (m_InvalidSize)
                    RecalculateSize();
                return m_Right;
            }
        }

        public virtual float Left
        {
            get{
                if (m_Children.Count == 0)
                    return 0f;
                if (m_InvalidSize)
                    RecalculateSize();
                return m_Left;
            }
        }

        /// <summary>
        /// Adds the container's offset to the child extent, which gives the edge in the mask's
        /// local space. Example: Top 50 with the container at y 200 gives CurrentTop 250.
        /// </summary>
        public virtual float CurrentTop
        {
            get{
                return Top + LocalPosition.y;
            }
        }

        public virtual float CurrentBottom
        {
            get{
                return Bottom + LocalPosition.y;
            }
        }

        public virtual float CurrentRight
        {
            get{
                return Right + LocalPosition.x;
            }
        }

        public virtual float CurrentLeft
        {
            get{
                return Left + LocalPosition.x;
            }
        }
        
        /// <summary>
        /// Returns the child with the lowest Index, or null when there are none; LastItem returns
        /// the highest.
        /// </summary>
        public virtual IVirtualScrollItemInfo FirstItem
        {
            get{
                if (m_InvalidExtentChildren)
                    FindExtentChildren();
                return m_FirstChild;
            }
        }

        public virtual IVirtualScrollItemInfo LastItem
        {
            get{
                if (m_InvalidExtentChildren)
                    FindExtentChildren();
                return m_LastChild;
            }
        }
        
        public virtual void InvalidateSize()
        {
            m_InvalidSize = true;
        }

        public virtual void InvalidateExtentItems()
        {
            m_InvalidExtentChildren = true;
        }

        /// <summary>
        /// Uses exact float comparison, so BoundChanged fires only when at least one value differs
        /// from the stored one.
        /// </summary>
        public virtual void SetMaxBounds(float aMaxTop, float aMaxBottom, float aMaxLeft, float aMaxRight)
        {
            if (MaxTop == aMaxTop && MaxBottom == aMaxBottom && MaxLeft == aMaxLeft && MaxRight == aMaxRight)
                return;
            MaxTop = aMaxTop;
            MaxBottom = aMaxBottom;
            MaxLeft = aMaxLeft;
            MaxRight = aMaxRight;
            if (m_OnBoundChanged != null)
                m_OnBoundChanged();
        }
        
        /// <summary>
        /// Unsubscribes first so a later SetTarget on the same record does not reparent it again.
        /// It then places the view from the record, because earlier SetPosition calls only updated
        /// Bounds.
        /// </summary>
        protected virtual void AddChild_Internal(IVirtualScrollItemInfo aChild)
        {
            aChild.OnTargetSet -= AddChild_Internal;
            aChild.Target.SetParent(m_ContainerTransform);
            aChild.Target.UpdatePosition(aChild.Position);
        }

        /// <summary>
        /// Top and Left come from the lowest-index child, and Bottom and Right from the highest.
        /// Example: a first child centered at y 0 and a last child centered at y -300, each of
        /// height 100, give Top 50, Bottom -350 and Height 400. If no extreme child exists, the
        /// flag stays set.
        /// </summary>
        protected virtual void RecalculateSize()
        {
            if (m_InvalidExtentChildren)
                FindExtentChildren();
            if (m_FirstChild == null || m_LastChild == null)
                return;
            m_Top = m_FirstChild.Top;
            m_Left = m_FirstChild.Left;
            m_Bottom = m_LastChild.Bottom;
            m_Right = m_LastChild.Right;
            m_Height = m_Top - m_Bottom;
            m_Width = m_Right - m_Left;
            m_InvalidSize = false;
        }

        /// <summary>
        /// Makes one pass over the children. Ties on Index keep the earlier entry because the
        /// comparisons are strict, and an empty list yields two nulls.
        /// </summary>
        protected virtual void FindExtentChildren()
        {
            m_FirstChild = (m_Children.Count > 0) ? m_Children[0] : null;
            m_LastChild = (m_Children.Count > 0) ? m_Children[0] : null;
            if (m_FirstChild != null && m_LastChild != null)
            {
                for (int i = 1; i < m_Children.Count; i++)
                {
                    if (m_Children[i].Index < m_FirstChild.Index)
                        m_FirstChild = m_Children[i];
                    if (m_Children[i].Index > m_LastChild.Index)
                        m_LastChild = m_Children[i];
                }
            }
            m_InvalidExtentChildren = false;
        }
        GameObject IVirtualScrollListItemContainer.gameObject
        {
            get { return base.gameObject; }
        }
    }
}
