/*
 * Limits scrolling to y and clamps the container against the viewport's top and bottom edges. It
 * looks up a scrollbar from the config and syncs it both ways: scrollbar drags map a 0–1 value to
 * a container y, and container moves map back to a handle value unless the scrollbar is being
 * dragged.
 */
using UnityEngine;

namespace BelmeZa
{
	public class VirtualScrollerControllerVertical : AbstractVirtualScrollerController
	{
		protected const int MAX_OUT_OF_BOUNDS_TOLERANCE = 100;
		protected IVirtualScrollbar m_Scrollbar;

		protected override bool IsScrolling { get { return m_Scrollbar != null && m_Scrollbar.IsScrolling; } }

		public override void Init(IVirtualScrollListConfig aConfig)
		{
			base.Init(aConfig);
			m_ScrollDirection = VirtualScrollListEnum.EScrollDirection.Vertical;

			m_ScrollSpeedScaler = new Vector2(0, m_Config.ScrollSpeed);

			m_Scrollbar = m_Config.Scrollbar<IVirtualScrollbar>();
			if (m_Scrollbar != null)
				m_Scrollbar.Scroll += ScrollbarOnScroll;
		}

		protected override void OnClampInBounds(bool aImmediate)
		{
			float _DistanceFromBottom = DistanceFromBottom;
			float _DistanceFromTop = DistanceFromTop;
			// A negative _Difference means content shorter than the viewport. Then a negative gap
			// triggers a snap; otherwise only a positive gap does. Top is checked first, so empty
			// content snaps Top.
			float _Difference = m_ItemContainer.Height - m_Viewport.Height;

			// If content is moved towards top OR is empty
			if (_Difference < 0 && _DistanceFromTop < 0 || (0 <= _Difference && 0 < _DistanceFromTop) || m_ItemContainer.Height <= 0f)
				ScrollTo(aImmediate, VirtualScrollListEnum.EScrollTo.Top);
			else if (_Difference < 0 && _DistanceFromBottom < 0 || (0 <= _Difference && 0 < _DistanceFromBottom))
				ScrollTo(aImmediate, VirtualScrollListEnum.EScrollTo.Bottom);
			else
				m_ScrollToTarget = m_ItemContainer.LocalPosition;
		}

		protected override void OutOfBoundMomentumDecay()
		{
			float _FromBottom = m_ItemContainer.CurrentBottom - m_Viewport.Bottom;
			float _FromTop = m_Viewport.Top - m_ItemContainer.CurrentTop;

			// Decay rises only when exactly one edge shows a gap. It is multiplied by
			// OutOfBoundsTolerance on each momentum frame and capped at 100.
			if (0 < _FromBottom ^ 0 < _FromTop)
				m_EffectiveMomentumDecay = Mathf.Min(m_EffectiveMomentumDecay * m_Config.OutOfBoundsTolerance, MAX_OUT_OF_BOUNDS_TOLERANCE);
		}

		protected override void ItemContainerOnBoundChanged()
		{
			if (m_Scrollbar == null)
				return;

			m_Scrollbar.SetContentSize(m_ItemContainer.MaxHeight);
		}

		protected override void ItemContainerOnPositionChanged()
		{
			UpdateScrollbarHandle();
		}

		protected virtual void ScrollbarOnScroll(float aCurrentScroll)
		{
			// Value 0 lines MaxTop up with the viewport's top edge, and each unit raises y by the
			// hidden height; e.g. hidden 600 at 0.5 adds 300.
			Vector2 _NewPosition = new Vector2(0f, (m_ItemContainer.MaxHeight - m_Viewport.Height) * aCurrentScroll + (m_Viewport.Top - m_ItemContainer.MaxTop));
			ScrollTo(true, _NewPosition);
		}

		protected virtual void UpdateScrollbarHandle()
		{
			if (m_Scrollbar == null || IsScrolling)
				return;

			// Inverse of ScrollbarOnScroll, clamped to 0–1 and skipped while the scrollbar is
			// being dragged.
			float _Distance = m_ItemContainer.LocalPosition.y - (m_Viewport.Top - m_ItemContainer.MaxTop);
			float _MaxDistance = m_ItemContainer.MaxHeight - m_Viewport.Height;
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
