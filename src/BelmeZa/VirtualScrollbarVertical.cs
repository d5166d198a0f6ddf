/*
 * Sizes the handle as Height over content size, clamped between MinHandleSize and 1 (300 over 1200
 * gives 0.25). Can hide the bar when content is empty or shorter than Height.
 */
using UnityEngine;

namespace BelmeZa
{
	public class VirtualScrollbarVertical : AbstractVirtualScrollbar
	{
		protected override void UpdateHandleSize()
		{
			if (m_Config.AutoScaleHandle && 0f < m_ContentSize)
				m_ScrollBar.size = Mathf.Max(m_Config.MinHandleSize, Mathf.Min(1f, Height / m_ContentSize));
		}

		protected override void UpdateVisibility()
		{
			if (m_Config.AutoHideScrollbar)
				gameObject.SetActive(0f < m_ContentSize && Height <= m_ContentSize);
		}
	}
}
