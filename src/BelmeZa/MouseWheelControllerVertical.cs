/*
 * Converts wheel input into a vertical offset scaled by sensitivity. The y delta is negated, so
 * scrolling up yields a negative offset.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BelmeZa
{
	public class MouseWheelControllerVertical : AbstractMouseWheelController
	{
		/// <summary>
		/// SCROLL UP :: SCROLL DOWN
		/// x				(+)		(-)			
		/// y				(-)		(+)
		/// </summary>
		public override void OnScroll(PointerEventData aEventData)
		{
			float _ScrollDelta = aEventData.scrollDelta.y * -1f;
			_ScrollDelta *= m_Config.MouseWheelSensitivity;

			DispatchScrollEvent(new Vector2(0f, _ScrollDelta));
		}
	}
}
