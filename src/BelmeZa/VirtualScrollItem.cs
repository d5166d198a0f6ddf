/*
 * Pooled view for one list item. UnPool binds it to an item info and resizes its RectTransform to
 * that size, Pool clears the binding, and the list places it by local position.
 */
using UnityEngine;

namespace BelmeZa
{
	public class VirtualScrollItem : UnityBehaviour, IVirtualScrollItem
	{
		public bool m_IsDraggable;

		protected virtual RectTransform RectTransform { get { return (RectTransform)transform; } }

		public IVirtualScrollItemInfo Info { get; private set; }
		public virtual Vector2 Size
		{
			get
			{
				Rect _Rect = RectTransform.rect;
				return new Vector2(_Rect.width, RectTransform.rect.height);
			}
		}

		public virtual void UpdatePosition(Vector2 aPosition)
		{
			transform.localPosition = aPosition;
		}

		public virtual bool IsDraggable
		{
			get { return m_IsDraggable; }
		}

		public virtual void Pool()
		{
			Info = null;
		}

		public virtual void UnPool(IVirtualScrollItemInfo aInfo)
		{
			Info = aInfo;
			RectTransform.sizeDelta = aInfo.Size;
		}

		public virtual void SetParent(Transform aParent)
		{
			// Passing false keeps the local layout values when the item is reparented.
			transform.SetParent(aParent, false);
		}
	}
}
