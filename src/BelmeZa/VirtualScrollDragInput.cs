/*
 * Re-raises the EventSystem's begin-drag, drag and end-drag callbacks as plain events, passing
 * only the pointer's delta since the last drag event; a callback with no subscribers is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BelmeZa
{
	public class VirtualScrollDragInput : UnityBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public event System.Action<Vector2> Drag;
		public event System.Action BeginDrag;
		public event System.Action EndDrag;

		public virtual void OnBeginDrag(PointerEventData aEventData)
		{
			if (BeginDrag != null)
				BeginDrag();
		}

		public virtual void OnDrag(PointerEventData aEventData)
		{
			if (Drag != null)
				Drag(aEventData.delta);
		}

		public virtual void OnEndDrag(PointerEventData aEventData)
		{
			if (EndDrag != null)
				EndDrag();
		}
	}
}
