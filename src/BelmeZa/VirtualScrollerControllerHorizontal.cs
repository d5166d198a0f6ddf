/*
 * Limits scrolling to x and clamps the container against the viewport's left and right edges. It
 * also keeps an optional scrollbar in sync both ways: scrollbar drags map a 0–1 value to a
 * container x, and container moves map back to a handle value unless the scrollbar itself is being
 * dragged.
 */
using UnityEngine;

namespace BelmeZa
{
	public class VirtualScrollerControllerHorizontal : AbstractVirtualScrollerController
	{
		protected const int MAX_OUT_OF_BOUNDS_TOLERANCE = 100;
		protected IVirtualScrollbar m_Scrollbar;

		protected override bool IsScrolling { get { return m_Scrollbar != null && m_Scrollbar.IsScrolling; } }

		public override void Init(IVirtualScrollListConfig aConfig)
		{
			base.Init(aConfig);
			m_ScrollDirection = VirtualScrollListEnum.EScrollDirection.Horizontal;

			m_ScrollSpeedScaler = new Vector2(m_Config.ScrollSpeed, 0);

			if (!m_Config.UseScrollbar)
				return;

			m_Scrollbar = m_Config.Scrollbar<IVirtualScrollbar>();
			if (m_Scrollbar != null)
				m_Scrollbar.Scroll += ScrollbarOnScroll;
		}

		protected override void OnClampInBounds(bool aImmediate)
		{
			float _DistanceFromRight = DistanceFromRight;
			float _DistanceFromLeft = DistanceFromLeft;
			// A negative _Difference means content narrower than the viewport. Then a negative gap
			// triggers a snap; otherwise only a positive gap does. Right is checked first, and
			// empty content snaps Left.
			float _Difference = m_ItemContainer.Width - m_Viewport.Width;

			// If content is moved left OR is empty
			if (_Difference < 0 && _DistanceFromRight < 0 || (0 <= _Difference && 0f < _DistanceFromRight))
				ScrollTo(aImmediate, VirtualScrollListEnum.EScrollTo.Right);
			else if (_Difference < 0 && _DistanceFromLeft < 0 || (0 <= _Difference && 0f < _DistanceFromLeft) || m_ItemContainer.Width <= 0f)
				ScrollTo(aImmediate, VirtualScrollListEnum.EScrollTo.Left);
			else
				m_ScrollToTarget = m_ItemContainer.LocalPosition;
		}

		protected override void OutOfBoundMomentumDecay()
		{
			float _FromRight = m_Viewport.Right - m_ItemContainer.CurrentRight;
			float _FromLeft = m_ItemContainer.CurrentLeft - m_Viewport.Left;

			// Decay rises only when exactly one edge shows a gap. It is multiplied by
			// OutOfBoundsTolerance on each momentum frame and capped at 100.
			if (0 < _FromRight ^ 0 < _FromLeft)
				m_EffectiveMomentumDecay = Mathf.Min(m_EffectiveMomentumDecay * m_Config.OutOfBoundsTolerance, MAX_OUT_OF_BOUNDS_TOLERANCE);
		}

		protected override void ItemContainerOnBoundChanged()
		{
			if (m_Scrollbar == null)
				return;

			m_Scrollbar.SetContentSize(m_ItemContainer.MaxWidth);
		}

		protected override void ItemContainerOnPositionChanged()
		{
			UpdateScrollbarHandle();
		}

		protected virtual void ScrollbarOnScroll(float aCurrentScroll)
		{
			// Value 0 lines MaxLeft up with the viewport's left edge, and value 1 shifts left by
			// the hidden width; e.g. hidden width 500 at 0.4 moves x by -200.
			Vector2 _NewPosition = new Vector2((m_Viewport.Left - m_ItemContainer.MaxLeft) - (m_ItemContainer.MaxWidth - m_Viewport.Width) * aCurrentScroll, 0f);
			ScrollTo(true, _NewPosition);
		}

		protected virtual void UpdateScrollbarHandle()
		{
			if (m_Scrollbar == null && IsScrolling)
				return;

			// Inverse of ScrollbarOnScroll, clamped to 0–1.
			float _Distance = m_Viewport.Left - m_ItemContainer.MaxLeft - m_ItemContainer.LocalPosition.x;
			float _MaxDistance = m_ItemContainer.MaxWidth - m_Viewport.Width;
			float _Value = Mathf.Clamp01(_Distance / _MaxDistance);
			UpdateScrollbarHandle(_Value);
		}

		protected virtual void UpdateScrollbarHandle(float aValue)
		{
			if (m_Scrollbar != null && !IsScrolling)
				m_Scrollbar.SetHandleValue(aValue);
		}
	}
}
