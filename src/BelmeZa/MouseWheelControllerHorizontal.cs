/*
 * Turns the wheel's vertical delta into a horizontal offset, scales it by sensitivity and
 * dispatches it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BelmeZa
{
	public class MouseWheelControllerHorizontal : AbstractMouseWheelController
	{
		public override void OnScroll(PointerEventData aEventData)
		{
			float _Delta = aEventData.scrollDelta.y * m_Config.MouseWheelSensitivity;
			DispatchScrollEvent(new Vector2(_Delta, 0f));
		}
	}
}
