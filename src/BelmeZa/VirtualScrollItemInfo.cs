/*
 * Keeps one entry's layout and its optional view binding. Bounds.position is the item's center, so
 * the edges add or subtract half the size, with Y growing upward. A record can be positioned
 * before a view is attached: SetPosition writes Bounds and forwards to a view only when one is
 * present. SetTarget hands over a view and raises OnTargetSet so listeners can catch up.
 */
using System;
using UnityEngine;

namespace BelmeZa
{
    public class VirtualScrollItemInfo : IVirtualScrollItemInfo
    {
        private Rect m_Bounds;
        private Action<int> m_OnSizeChanged;
        private Action<IVirtualScrollItemInfo> m_OnTargetSet;

        /// <summary>
        /// Handlers live in the backing delegate, so UpdateSize can invoke it directly.
        /// </summary>
        public event Action<int> SizeChanged{
            add{
                m_OnSizeChanged = (Action<int>) Delegate.Combine(m_OnSizeChanged, value);
            }
            remove{
                m_OnSizeChanged = (Action<int>) Delegate.Remove(m_OnSizeChanged, value);
            }
        }

        public event Action<IVirtualScrollItemInfo> OnTargetSet{
            add{
                m_OnTargetSet = (Action<IVirtualScrollItemInfo>) Delegate.Combine(m_OnTargetSet, value);
            }
            remove{
                m_OnTargetSet = (Action<IVirtualScrollItemInfo>) Delegate.Remove(m_OnTargetSet, value);
            }
        }

        public virtual IVirtualScrollItem Target{
            get;
            private set;
        }
        public virtual IVirtualScrollEntry Entry{
            get;
            set;
        }
        public virtual Rect Bounds{
            get
            {
                return m_Bounds;
            }
        }
        public virtual int Index{
            get;
            set;
        }
        public virtual VirtualScrollListEnum.EScrollItemInfoState State{
            get;
            set;
        }

        /// <summary>
        /// Resets the position to the origin but leaves Target as it was. UpdateSize then raises
        /// SizeChanged with the new index.
        /// </summary>
        public virtual void Init(Vector2 aSize, IVirtualScrollEntry aEntry, int aIndex)
        {
            Entry = aEntry;
            m_Bounds = new Rect();
            Index = aIndex;
            UpdateSize(aSize);
        }

        /// <summary>
        /// Leaves the size at zero and raises no SizeChanged until a later UpdateSize.
        /// </summary>
        public virtual void Init(IVirtualScrollEntry aEntry, int aIndex)
        {
            Entry = aEntry;
            m_Bounds = new Rect();
            Index = aIndex;
        }

        /// <summary>
        /// Passing null just detaches, with no callback. Otherwise the view receives this record
        /// through UnPool before OnTargetSet fires, so handlers see a view that already holds its
        /// info.
        /// </summary>
        public virtual void SetTarget(IVirtualScrollItem aTarget)
        {
            Target = aTarget;
            if (Target == null)
                return;
            Target.UnPool(this);
            if (m_OnTargetSet != null)
                m_OnTargetSet(this);
        }

        public virtual void SetX(float aX)
        {
            SetPosition(aX, Bounds.position.y);
        }

        public virtual void SetY(float aY)
        {
            SetPosition(Bounds.position.x, aY);
        }

        /// <summary>
        /// Bounds is updated even when there is no view. The item container places a late-arriving
        /// view from Position when it attaches that view.
        /// </summary>
        public virtual void SetPosition(float aX, float aY)
        {
            m_Bounds.position = new Vector2(aX, aY);
            if (Target != null)
                Target.UpdatePosition(Bounds.position);
        }

        /// <summary>
        /// Raises SizeChanged on every call, even when the size is unchanged, and does not resize
        /// the view.
        /// </summary>
        public virtual void UpdateSize(Vector2 aSize)
        {
            m_Bounds.size = aSize;
            if (m_OnSizeChanged != null)
                m_OnSizeChanged(Index);
        }

        public virtual Vector2 Size
        {
            get
            {
                return Bounds.size;
            }
        }

        public virtual Vector2 Position
        {
            get
            {
                return Bounds.position;
            }
        }

        public virtual float Width
        {
            get
            {
                return Size.x;
            }
        }

        public virtual float HalfWidth
        {
            get
            {
                return Width * 0.5f;
            }
        }

        public virtual float Height
        {
            get
            {
                return Size.y;
            }
        }

        public virtual float HalfHeight
        {
            get
            {
                return Height * 0.5f;
            }
        }

        /// <summary>
        /// Example: center (0, 100) and size (200, 50) give Left -100, Right 100, Top 125 and
        /// Bottom 75.
        /// </summary>
        public virtual float Left
        {
            get
            {
                return Bounds.position.x - HalfWidth;
            }
        }

        public virtual float Right
        {
            get
            {
                return Bounds.position.x + HalfWidth;
            }
        }

        public virtual float Top
        {
            get
            {
                return Bounds.position.y + HalfHeight;
            }
        }

        public virtual float Bottom
        {
            get
            {
                return Bounds.position.y - HalfHeight;
            }
        }

        /// <summary>
        /// Dereferences Entry, which only Init or the setter assigns.
        /// </summary>
        public virtual object Data
        {
            get
            {
                return Entry.Data;
            }
        }
    }
}
